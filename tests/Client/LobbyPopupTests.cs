/*
 * Opens single lobby popups with Program.Open and checks their labels, buttons and closing. Where
 * a popup closes at the end of an animation, PlayerLoop.Advance drives the time. Taps are judged
 * by page visibility, MyUserData fields and the screen log, which records any URL opened.
 */
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    public class LobbyPopupTests : SceneTest
    {
        [Fact]
        public void NoticeShowsItsTextAndClosesAtTheEndOfItsClip()
        {
            Program.Open("notice", "Server check at 5");
            Assert.Equal("Server check at 5", Label("notice"));
            // At 0.5 seconds the notice is still up; by 1.1 seconds its clip has ended and it has
            // closed.
            PlayerLoop.Advance(0.5f);
            Assert.True(Shown("notice"));
            PlayerLoop.Advance(0.6f);
            Assert.False(Shown("notice"));
        }

        [Fact]
        public void NoticeIgnoresTheEndOfAnotherClip()
        {
            Program.Open("notice", "hello");
            // The page's end-of-clip handler gets a different clip name and must leave the page
            // open.
            PageManager.Instance.GetPageGameObject("notice").SendMessage("OnCompleteAnimPage", "notice_disappear");
            Assert.True(Shown("notice"));
        }

        [Fact]
        public void PlaceholderFieldsCaptionTheRatePopupAndPlaceTheFortressEffect()
        {
            Program.Open("Popup_Rate_Star", "");
            // One frame lets the page's fields fill in before the labels are read.
            PlayerLoop.Frame();
            Assert.Equal("게임이 마음에 드시나요?", Label("Label_Title"));
            Assert.Equal("Google Play에서 평가하기", Label("Label_Store"));
            // Building the fortress prefab directly places its first base's child at height 12.
            GameObject fort = ObjectLoader.Instance.MakeGO("UI/Ingame/Unit/Building/TileBuilding_atack00");
            Assert.Equal(new Vector3(0, 12, 0), Util.FindChildRecursive(fort, "Attack_base01").transform.GetChild(0).localPosition);
        }

        [Fact]
        public void RateOpensTheStorePageOnAndroidAndCountsTheRating()
        {
            Application.platform = RuntimePlatform.Android;
            // Opening the rate popup adds one to wins.
            int wins = MyUserData.instance.wins;
            Program.Open("Popup_Rate_Star", "");
            Assert.Equal(wins + 1, MyUserData.instance.wins);
            Assert.True(PlayerLoop.Tap("Button_Yellow"));
            Assert.Contains("open url: market://", screen.ToString());
            Assert.Equal(1, MyUserData.instance.checkAppPar);
            Assert.False(Shown("Popup_Rate_Star"));
        }

        [Fact]
        public void RateDismissedOpensNothingAndLeavesTheRatingCount()
        {
            int rated = MyUserData.instance.checkAppPar;
            Program.Open("Popup_Rate_Star", "");
            // Blue closes the popup without logging a URL or changing checkAppPar.
            PlayerLoop.Tap("Button_Blue");
            Assert.False(Shown("Popup_Rate_Star"));
            Assert.Equal(rated, MyUserData.instance.checkAppPar);
            Assert.DoesNotContain("open url", screen.ToString());
        }

        [Fact]
        public void TutorialShowsItsStepAndImageAndHidesTheImageOnClose()
        {
            Program.Open("Popup_Tutorial", "1");
            Assert.Equal("주사위 굴리기", Label("Label_Title"));
            Assert.Equal("버튼을 눌러 주사위를 굴리세요.", Label("Label_Tutorial"));
            // A reference is kept so the image can be checked after close: it is hidden, not
            // destroyed.
            GameObject image = PlayerLoop.Find("Tutorial_Img_1");
            Assert.NotNull(image);
            PlayerLoop.Tap("Button_OK_1");
            Assert.False(Shown("Popup_Tutorial"));
            Assert.False(image.activeSelf);
        }

        [Fact]
        public void WinningStreakListsOneSlotPerTableRow()
        {
            Program.Open("Popup_WinningStreak", "");
            Assert.Contains("label Label_Win: 2~4", PlayerLoop.Screen());
            Assert.Contains("label Label_Caption: 대연승 보너스", PlayerLoop.Screen());
            // Two slots means one per row of the streak table.
            Assert.Equal(2, PlayerLoop.Find("Popup_WinningStreak").GetComponentsInChildren<Controller_Frame_WinningStreak_slot>().Length);
            PlayerLoop.Tap("Button_close");
            Assert.False(Shown("Popup_WinningStreak"));
        }

        [Fact]
        public void PagesOpenedInTurnStackTheirPageCount()
        {
            Program.Open("Popup_Rate_Star", "");
            Program.Open("Popup_WinningStreak", "");
            // The second page, opened on top of the first, has a PageCount of 2, and AllClose
            // shuts both.
            Assert.Equal(2, PageManager.Instance.GetPageGameObject("Popup_WinningStreak").GetComponent<PageController>().PageCount);
            PageManager.Instance.AllClose();
            Assert.False(Shown("Popup_Rate_Star") || Shown("Popup_WinningStreak"));
        }
    }
}
