/*
 * Checks the lobby's list popups (mailbox, leaderboards, league results and match search) against
 * server.state. Pages open through Program.Open, and list contents come from the text dump
 * returned by PlayerLoop.Screen, one "label Name: text" line per label. Rows the dump leaves out,
 * such as a clipped row, are therefore not counted. Most steps wait with Until for a reply to land
 * in MyUserData or server.state before asserting.
 */
using System.Linq;
using DLL_Common.Enums;
using DLL_Common.Protocol.Lobby;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    public class LobbyListTests : SceneTest
    {
        /// <summary>
        /// True while the leaderboard's Loading child is active. The tests take its hiding as the
        /// sign that a tab's reply has been applied.
        /// </summary>
        static bool Loading()
        {
            return Util.FindChildRecursive(PageManager.Instance.GetPageGameObject("Popup_Leaderboard"), "Loading").activeSelf;
        }

        /// <summary>
        /// Picks the dump lines for the named label and returns their texts in screen order.
        /// Substring skips the colon and the space after it, and TrimEnd drops a carriage return
        /// left by splitting on newlines. For example, "  label Label_Date: x" gives "x".
        /// </summary>
        static string[] Labels(string name)
        {
            return PlayerLoop.Screen().Split('\n').Where(l => l.Trim().StartsWith("label " + name + ":")).Select(l => l.Substring(l.IndexOf(':') + 2).TrimEnd('\r')).ToArray();
        }

        [Fact]
        public void MailboxListsNewestFirstAndAClaimLeavesTheRestOnTheServer()
        {
            Program.Open("Popup_Mailbox", "");
            // The panel clips the fourth row out; the claim below brings it into view.
            Until(() => Labels("Label_Date").Length == 3);
            // Three visible rows, newest first.
            Assert.Equal(new[] { "2026-12-03 09:00", "2026-12-02 09:00", "2026-12-01 09:00" }, Labels("Label_Date"));
            // The first Receive button claims the newest mail, and the gacha popup opens at once,
            // before any reply.
            PlayerLoop.Tap("Button_Receive");
            Assert.True(Shown("Popup_Gacha"));
            // The claim leaves three mails on the server and raises gold from 1000 to 1500 on both
            // sides. The list then shifts up, bringing the clipped row into view.
            Until(() => server.state.mails.Count == 3 && MyUserData.instance.srvData.fcPack.GOLD.Currency == 1500);
            Assert.Equal(1500, server.state.account.fcPack.GOLD.Currency);
            Assert.Equal(new[] { "2026-12-02 09:00", "2026-12-01 09:00", "2026-11-30 09:00" }, Labels("Label_Date"));

            // The card total on the server before the chest is claimed, used for the comparison
            // below.
            int crew = server.state.account.crewCardList.Sum(c => c.Cnt) + server.state.account.captainCardList.Sum(c => c.Cnt);
            PlayerLoop.Tap("Button_Close");
            PlayerLoop.Tap("Button_Close");
            Program.Open("Popup_Mailbox", "");
            Until(() => Labels("Label_Date").Length == 3);
            // After reopening, the new-mail count matches the three mails left on the server.
            Assert.True(MyUserData.instance.srvData.Mail_NewCount == 3);
            // The chest is found by its ridx of 11, and its own Receive button is clicked
            // directly.
            MailController chest = PlayerLoop.Find("Popup_Mailbox").GetComponentsInChildren<MailController>().First(m => m.mail.ridx == 11);
            Util.FindChildRecursive(chest.gameObject, "Button_Receive").SendMessage("OnClick");
            Assert.True(Shown("Popup_Gacha_Open"));
            Until(() => server.state.mails.Count == 2 && MyUserData.instance.srvData.fcPack.GOLD.Currency > 1500);
            // The first reward row must be gold, with a count equal to the gold gained over 1500,
            // formatted with thousands separators.
            Assert.Equal(new[] { "골드", "x" + (server.state.account.fcPack.GOLD.Currency - 1500).ToString("N0") }, Labels("Label_Name").Take(1).Concat(Labels("Label_Count").Take(1)));
            // The chest also added at least two cards across the crew and captain lists.
            Assert.True(server.state.account.crewCardList.Sum(c => c.Cnt) + server.state.account.captainCardList.Sum(c => c.Cnt) >= crew + 2);
        }

        [Fact]
        public void EmptyMailboxShowsEmptyAndClosingClearsTheMailDot()
        {
            // Keeps only the mail with ridx 12, so one row shows and the Empty marker is not found
            // at first.
            server.state.mails.RemoveAll(m => m.ridx != 12);
            Program.Open("Popup_Mailbox", "");
            Until(() => Labels("Label_Date").Length == 1);
            Assert.False(PlayerLoop.Find("Empty") != null);
            PlayerLoop.Tap("Button_Receive");
            // After the only mail is claimed, the page's Empty child is active.
            Assert.True(Util.FindChildRecursive(PageManager.Instance.GetPageGameObject("Popup_Mailbox"), "Empty").activeSelf);
            PlayerLoop.Tap("Button_Close");
            PlayerLoop.Tap("Button_Close");
            // Closing the pages with no mail left clears the lobby's mail dot.
            Assert.False(Util.FindChildRecursive(LobbyGUIManager.Instance.gameObject, "Sprite_Mail_Dot").activeSelf);
        }

        [Fact]
        public void EachBoardTabShowsTheServersRowsInRankOrder()
        {
            Program.Open("Popup_Leaderboard", "");
            Until(() => Labels("Label_Name").Length > 0);
            // Captain is the player's nick, so it appears in the ranks and again in the last row.
            Assert.Equal(new[] { "Blackbeard", "Morgan", "Captain", "Captain" }, Labels("Label_Name"));
            // Each tab is tapped in turn. The loop waits for its toggle to be on and loading to be
            // hidden before the next tap, so replies cannot overlap.
            foreach (var tab in new[] { "Toggle_K.O.", "Toggle_WinningStreak", "Toggle_BossKill", "Toggle_TopLeaguer" })
            {
                PlayerLoop.Tap(tab);
                Until(() => PlayerLoop.Find(tab).GetComponent<UIToggle>().value && !Loading());
            }
            // Only the last tab's rows remain on screen.
            Assert.Equal(new[] { "Morgan", "Kidd" }, Labels("Label_Name"));
            Assert.Contains("label Label_Time_Num: 2d ", PlayerLoop.Screen());
            // The K.O. board's data stays in MyUserData after leaving its tab: two ranked rows,
            // then the player's own row.
            Assert.Equal(new[] { "Captain", "Kidd", "Captain" }, MyUserData.instance.srvLeaderBoard_KOWins.ranklist.Select(n => n.nick).Concat(new[] { MyUserData.instance.srvLeaderBoard_KOWins.myRank.nick }));
        }

        [Fact]
        public void TappingTheBoardAlreadyShownSendsNothing()
        {
            Program.Open("Popup_Leaderboard", "");
            Until(() => Labels("Label_Name").Length > 0);
            // Toggle_Bounty is the tab already shown, backed by srvLeaderBoard_EndlessPVP.
            LeaderBoard shown = MyUserData.instance.srvLeaderBoard_EndlessPVP;
            PlayerLoop.Tap("Toggle_Bounty");
            // The sleep and one frame give any request time to return. The board must still be the
            // same instance, proving nothing was fetched.
            System.Threading.Thread.Sleep(200);
            PlayerLoop.Frame();
            Assert.Same(shown, MyUserData.instance.srvLeaderBoard_EndlessPVP);
        }

        [Theory]
        [InlineData("Toggle_TopLeaguer", "Label_RewardGemNum", "10 20 50")]
        [InlineData("Toggle_Bounty", "Label_RewardCPNum", "300 200 100 50 20")]
        public void RewardButtonListsThatBoardsRewardTable(string tab, string label, string column)
        {
            Program.Open("Popup_Leaderboard", "");
            Until(() => Labels("Label_Name").Length > 0);
            PlayerLoop.Tap(tab);
            Until(() => !Loading());
            PlayerLoop.Tap("Button_Reward");
            Assert.True(Shown("Popup_Leaderboard_Reward"));
            // The reward popup lists one value per row of that board's table, in order.
            Assert.Equal(column, string.Join(" ", Labels(label)));
        }

        [Fact]
        public void LeagueEndShowsTheGradeRankAndRewards()
        {
            Program.Open("Popup_LeagueEnd", "2 15 1200 900");
            Assert.Equal("2등급으로 시즌 종료", Label("Label_Title_Grade_Up"));
            Assert.Equal("league_silver_b", PlayerLoop.Find("Sprite_Top7").GetComponent<UISprite>().spriteName);
            Assert.Equal("20", Label("Label_RewardNum"));
            Assert.False(PlayerLoop.Find("Reward_Gold") != null);
        }

        [Fact]
        public void LeagueStartEndPicksTheNewLeagueByPoints()
        {
            Program.Open("Popup_LeagueStartEnd", "2 15 1200 900");
            Assert.Equal("브론즈 리그에서 시작합니다", Label("Label_Next_Grade_Start"));
            // The balance is the last parameter minus the one before it: 900 − 1200 = −300.
            Assert.Equal("(-300)", Label("Label_Bounty_Balance_Value"));
        }

        [Fact]
        public void GradeUpShowsThePendingGradeOnceAndLeagueStartClearsIt()
        {
            Program.Open("Popup_League_Up", "1");
            // Opening the grade-up page consumes the pending grade, leaving clupgrade at 0.
            Assert.Equal("1등급 승급!", Label("Label_Title_Grade_Up"));
            Assert.Equal(0, MyUserData.instance.clupgrade);
            // Set again by hand to show that opening the league start page also clears it.
            MyUserData.instance.clupgrade = 3;
            Program.Open("Popup_LeagueStart", "");
            Assert.Equal(0, MyUserData.instance.clupgrade);
        }

        [Fact]
        public void RankedSearchAndCancelReachTheServer()
        {
            // Moving the lobby off GUIDE makes the loading page search Dual rather than Guide, as
            // the guide test below contrasts.
            LobbyGUIManager.Instance.lobby_state = LobbyGUIManager.LOBBY_STATE.NONE;
            Program.Open("Popup_Ranking_Loading", "");
            Assert.Equal("captain_3_blue_b", PlayerLoop.Find("Sprite_Horse_captain_main").GetComponent<UISprite>().spriteName);
            Until(() => server.state.finding == GameMode.Dual);
            // Closing cancels the search: finding returns to null and the page is gone.
            PlayerLoop.Tap("Button_close");
            Until(() => server.state.finding == null);
            Assert.False(Shown("Popup_Ranking_Loading"));
        }

        [Fact]
        public void SearchCancelledAndSearchedAgainStartsOneRoom()
        {
            // A half-second match delay leaves time to cancel the first search before a match is
            // found.
            server.state.matchSeconds = 0.5f;
            LobbyGUIManager.Instance.lobby_state = LobbyGUIManager.LOBBY_STATE.NONE;
            Program.Open("Popup_Ranking_Loading", "");
            Until(() => server.state.finding != null);
            PlayerLoop.Tap("Button_close");
            Until(() => server.state.finding == null);
            Program.Open("Popup_Ranking_Loading", "");
            Until(() => InGameManager.Instance != null);
            // The sleep outlasts the 0.5 second match time of the cancelled search, so a second
            // room from it would show up. Exactly one [InGame] line must be on screen.
            System.Threading.Thread.Sleep(700);
            PlayerLoop.Frame();
            Assert.Single(PlayerLoop.Screen().Split('\n'), l => l == "[InGame]");
        }

        [Fact]
        public void GuideLobbySearchesTheGuideMatchAfterFiveSecondsUnlessClosed()
        {
            // A fresh scene starts in the GUIDE lobby state.
            Assert.Equal(LobbyGUIManager.LOBBY_STATE.GUIDE, LobbyGUIManager.Instance.lobby_state);
            Program.Open("Popup_Ranking_Loading", "");
            // Closing after 4 of the 5 seconds, then advancing 2 more, must not start a search.
            PlayerLoop.Advance(4f);
            PlayerLoop.Tap("Button_close");
            PlayerLoop.Advance(2f);
            System.Threading.Thread.Sleep(200);
            PlayerLoop.Frame();
            Assert.Null(server.state.finding);

            Program.Open("Popup_Ranking_Loading", "");
            // Left open past 5 seconds, the page asks for the Guide mode.
            PlayerLoop.Advance(5.1f);
            Until(() => server.state.finding == GameMode.Guide);
        }
    }
}
