using System.Linq;
using DLL_Common.Enums;
using DLL_Common.Shops;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    public class ShopTests : SceneTest
    {
        /// <summary>
        /// Reads the server's account rather than the client's copy, so asserts on it show what the
        /// server actually charged.
        /// </summary>
        long Gems { get { return server.state.account.fcPack.GEM.Currency; } }

        void OpenShop()
        {
            Program.Open("Shop", "");
            Until(() => MyUserData.instance.srvShop != null);
        }

        /// <summary>
        /// A sicode or skin of 0 matches any row; rows without a skin never match a skin filter,
        /// and First throws when nothing matches, failing the test.
        /// </summary>
        static ShopItemController Row(ShopCorner corner, long sicode = 0, int skin = 0)
        {
            return LobbyGUIManager.Instance.Shop.GetComponentsInChildren<ShopItemController>(true)
                .First(r => r.conner == corner && (sicode == 0 || r.sicode == sicode) && (skin == 0 || (r.skin != null && r.skin.idx == skin)));
        }

        /// <summary>A tap on the row's buy button, its first child.</summary>
        static void Tap(ShopItemController row)
        {
            // SendMessage fires the OnClick handler as a real tap would; the frame afterwards lets
            // the page opened by the tap update.
            row.transform.GetChild(0).SendMessage("OnClick");
            PlayerLoop.Frame();
        }

        [Fact]
        public void ShopBuildsTheServersRowsSkippingAnExpiredPackageAndJumpsToGems()
        {
            OpenShop();
            ShopController shop = LobbyGUIManager.Instance.Shop;
            // Packages are listed in server order, and 7002 is absent from the expected codes.
            Assert.Equal(new long[] { 7001, 7003, 7004 }, shop.lsPackage.Select(r => r.GetComponent<ShopItemController>().sicode));
            Assert.Equal("₩3,300", Util.FindChildRecursive(shop.lsPackage[2], "Label_Price_Money").GetComponent<UILabel>().text);
            Assert.Equal("₩1,200", Util.FindChildRecursive(shop.lsGem[0], "Label_Num").GetComponent<UILabel>().text);
            Assert.Equal(2, shop.lsGold.Count);
            // Once built, the shop sits in its goods state with Toggle_1 on.
            Assert.Equal(ShopController.ShopState.goods, shop.state);
            Assert.True(PlayerLoop.Find("Toggle_1").GetComponent<UIToggle>().value);
        }

        [Fact]
        public void DailyCardCountdownAsksTheShopAgainWhenItRunsOut()
        {
            // A two-second daily-card countdown shows 00:00:0x at first and runs out within the
            // three seconds advanced below.
            server.state.shop.theDailyCardCorner.remainTime = 2;
            OpenShop();
            object first = MyUserData.instance.srvShop;
            Assert.StartsWith("다음 갱신 : 00:00:0", PlayerLoop.Find("Label_Next").GetComponent<UILabel>().text);
            // Running out must send a fresh shop request, seen as a new srvShop object (compared
            // by reference).
            PlayerLoop.Advance(3f);
            Until(() => MyUserData.instance.srvShop != first);
        }

        [Fact]
        public void GoldBoughtWithGemsThroughPopupShop()
        {
            OpenShop();
            Tap(Row(ShopCorner.Gold, 4001));
            // Gold 4001 grants 1,000; client gold ends at 2000 and server gems drop from 100 to
            // 90, so the row costs 10 gems.
            Assert.Equal("1,000", Label("Label_RewardNum"));
            PlayerLoop.Tap("Button_Purchase");
            Until(() => MyUserData.instance.srvData.fcPack.GOLD.Currency == 2000);
            Assert.Equal(90, Gems);
        }

        [Fact]
        public void ShortOfGemsAsksToGoToTheGemShopAndSendsNothing()
        {
            OpenShop();
            // Only the client's copy is cut to 5 free and 0 paid gems, so the client itself
            // refuses, and the server still holding 100 shows nothing was sent.
            MyUserData.instance.srvData.fcPack.GEM.free_cur = 5;
            MyUserData.instance.srvData.fcPack.GEM.paid_cur = 0;
            Tap(Row(ShopCorner.Gold, 4002));
            PlayerLoop.Tap("Button_Purchase");
            Assert.True(Shown("Popup_Common0"));
            Assert.Equal("상점 가기", Label("Label_OK"));
            Assert.Equal(100, Gems);
        }

        [Fact]
        public void PackageBoughtWithGemsIsThenSoldOut()
        {
            OpenShop();
            ShopItemController row = Row(ShopCorner.Package_Combine, 7001);
            Tap(row);
            PlayerLoop.Tap("Button_OK");
            // Waits both for the server to count the buy and for the client to disable the row's
            // button, as these arrive separately; 100 to 60 gems puts 7001 at 40.
            Until(() => server.state.shop.thePackageList[0].BCI.boughtcnt == 1 && !Util.FindChildRecursive(row.gameObject, "Button").GetComponent<UIButton>().enabled);
            Assert.Equal(60, Gems);
            Assert.True(Util.FindChildRecursive(row.gameObject, "Soldout").activeSelf);
        }

        [Fact]
        public void SoldOutPackageCannotBeTapped()
        {
            // Package at list index 2 (7003) is marked bought three times before opening, so the
            // client builds it as sold out.
            server.state.shop.thePackageList[2].BCI.boughtcnt = 3;
            OpenShop();
            ShopItemController row = Row(ShopCorner.Package_Combine, 7003);
            Util.FindChildRecursive(row.gameObject, "Button").SendMessage("OnClick");
            Assert.False(Shown("Popup_Common0"));
        }

        [Fact]
        public void TreasureBoxConfirmedOpensTheBoxOnTheServer()
        {
            OpenShop();
            // Box 5001 costs 30 gems (100 to 70).
            Tap(Row(ShopCorner.TreasureBox, 5001));
            Assert.Equal("나무 상자", Label("Label_Title"));
            PlayerLoop.Tap("Button_Purchase");
            Assert.True(Shown("Popup_Gacha_Open"));
            Until(() => MyUserData.instance.srvData.fcPack.GEM.Currency == 70);
            // The first two labels of the gacha popup show the gold name and the gold gained above
            // 1,000, with thousands separators.
            Assert.True(server.state.account.fcPack.GOLD.Currency > 1000);
            Assert.Equal(new[] { "골드", "x" + (server.state.account.fcPack.GOLD.Currency - 1000).ToString("N0") }, PlayerLoop.Find("Popup_Gacha_Open").GetComponentsInChildren<UILabel>().Take(2).Select(l => l.text));
        }

        [Fact]
        public void TreasureBoxMissingFromTheChestTableIsStillBought()
        {
            OpenShop();
            ShopItemController row = Row(ShopCorner.TreasureBox, 5001);
            // With the box's entry removed from the client's chest table, opening the box must
            // still work and still cost 30 gems.
            ConfigData.theTCBoxDataTable.tcbox_list.RemoveAll(b => b.tcbox_idx == row.chest.tcbox_idx);
            Tap(row);
            PlayerLoop.Tap("Button_Purchase");
            Assert.True(Shown("Popup_Gacha_Open"));
            Until(() => MyUserData.instance.srvData.fcPack.GEM.Currency == 70);
        }

        [Fact]
        public void DailyCardAndDiceAreBoughtFromTheirDetail()
        {
            OpenShop();
            ShopItemController daily = Row(ShopCorner.DailyCard);
            Tap(daily);
            // The daily card shows 2/4 owned; one buy takes 20 gems, raises the server count to 3
            // and updates the row to 3/4, after which its price shows 30.
            Assert.Equal("2/4", Label("Label_Num"));
            PlayerLoop.Tap("Button_Buy");
            Until(() => MyUserData.instance.srvData.fcPack.GEM.Currency == 80);
            Assert.Equal(3, server.state.account.crewCardList.First(c => c.ID == 101).Cnt);
            Assert.Equal("3/4", Util.FindChildRecursive(Util.FindChildRecursive(daily.gameObject, "Progress Bar"), "Label_Num").GetComponent<UILabel>().text);
            Tap(daily);
            Assert.Equal("30", Label("Label_Price"));

            // The server's balance goes from 80 to 100, and ending at 0 shows the dice 8001 took
            // all of it.
            server.state.account.fcPack.GEM.free_cur += 20;
            Tap(Row(ShopCorner.Dice, 8001));
            PlayerLoop.Tap("Button_Buy");
            Until(() => MyUserData.instance.srvData.diceList.Any(d => d.ID == 11));
            Assert.Equal(0, Gems);
            // The row is looked up again, and its buy button is disabled once the dice is owned.
            Assert.False(Row(ShopCorner.Dice, 8001).transform.GetChild(0).GetComponent<UIButton>().enabled);
        }

        [Fact]
        public void RefusedStorePurchaseClosesTheLoadingPage()
        {
            OpenShop();
            // The server marks 7004 sold out after the client has loaded the shop, so the client
            // still offers it and the server refuses; the error popup must come up with the
            // loading page closed.
            server.state.shop.thePackageList[3].BCI.boughtcnt = server.state.shop.thePackageList[3].BCI.maxcnt;
            Tap(Row(ShopCorner.Package_Combine, 7004));
            Until(() => Shown("Popup_Common0"));
            Assert.False(Shown("Loading_AD"));
        }

        [Fact]
        public void LeagueSkinBoughtInCpCountsDownAndIsWornThenTakenOff()
        {
            OpenShop();
            // Toggle_2 switches to the tab holding skin rows.
            PlayerLoop.Tap("Toggle_2");
            ShopItemController row = Row(ShopCorner.Skin, skin: 1);
            Tap(row);
            PlayerLoop.Tap("Button_Purchase");
            Until(() => server.state.account.skin_list.Any(s => s.idx == 1));
            Until(() => MyUserData.instance.srvData.fcPack.CP.Currency == 20);
            PlayerLoop.Advance(1.1f);
            // After 1.1 s of client time the label reads 2d 23:59:5x, counting down from the
            // skin's full period.
            Assert.StartsWith("남은 기간 2d 23:59:5", Util.FindChildRecursive(row.gameObject, "Label_Grade").GetComponent<UILabel>().text);

            System.Threading.Thread.Sleep(1000);
            Tap(row);
            PlayerLoop.Tap("Button_Purchase");
            // A second confirm on an owned skin wears it; a third takes it off, leaving no skin
            // slots and CP still at 20, so wearing costs nothing.
            Until(() => server.state.account.skin_deck_info.skinSlots.Any(s => s.idx == 1));
            Until(() => Util.isWearSkin(1));
            Assert.StartsWith("남은 기간 2d 23:59:5", Util.FindChildRecursive(row.gameObject, "Label_Grade").GetComponent<UILabel>().text);
            Tap(row);
            PlayerLoop.Tap("Button_Purchase");
            Until(() => !Util.isWearSkin(1));
            Assert.Empty(server.state.account.skin_deck_info.skinSlots);
            Assert.Equal(20, server.state.account.fcPack.CP.Currency);
        }

        [Fact]
        public void ShortOfCpRefusesTheSkin()
        {
            OpenShop();
            // Only the client's CP is set to 10, so the client shows its short-of-CP message and
            // the server gets no skin.
            MyUserData.instance.srvData.fcPack.CP.free_cur = 10;
            Tap(Row(ShopCorner.Skin, skin: 1));
            PlayerLoop.Tap("Button_Purchase");
            Assert.Equal("CP가 부족합니다.", Label("Label_Description"));
            Assert.Empty(server.state.account.skin_list.Where(s => s.idx == 1));
        }

        [Fact]
        public void UnpaidStoreSendsNothingAndClosesTheLoadingPage()
        {
            OpenShop();
            Tap(Row(ShopCorner.Gem, 3001));
            // Waits until Loading_AD exists yet is hidden, i.e. it was opened and then closed by
            // the unpaid store.
            Until(() => !Shown("Loading_AD") && PageManager.Instance.GetPageGameObject("Loading_AD") != null);
            // The pause and extra frame give any late request time to reach the server before
            // asserting no purchase exists.
            System.Threading.Thread.Sleep(150);
            PlayerLoop.Frame();
            Assert.Empty(server.state.purchases);
            Assert.Equal(100, Gems);
        }

        [Fact]
        public void PaidStorePurchaseCreditsTheGems()
        {
            OpenShop();
            // The fake store pays only the next purchase; gem row 3001 then raises both balances
            // from 100 to 200.
            InAppStore.PayNextPurchase();
            Tap(Row(ShopCorner.Gem, 3001));
            Until(() => MyUserData.instance.srvData.fcPack.GEM.Currency == 200);
            Assert.Equal(200, Gems);
            Assert.False(Shown("Loading_AD"));
        }

        [Fact]
        public void FailedConsumeCancelsThePurchase()
        {
            OpenShop();
            InAppStore.PayNextPurchase();
            // Payment succeeds but consume fails, so the server's purchase record is removed, the
            // package's buy count stays 0 and gems stay 100.
            InAppStore.FailNextConsume();
            Tap(Row(ShopCorner.Package_Combine, 7004));
            Until(() => server.state.purchases.Count == 0 && !Shown("Loading_AD"));
            System.Threading.Thread.Sleep(150);
            PlayerLoop.Frame();
            Assert.Equal(0, server.state.shop.thePackageList[3].BCI.boughtcnt);
            Assert.Equal(100, Gems);
        }

        [Fact]
        public void TermsLinkAndLeagueJumpUseTheirOwnPanels()
        {
            OpenShop();
            // Button_more writes an "open url" line into screen.
            PlayerLoop.Tap("Button_more");
            Assert.Contains("open url: http://terms.example/termskr/", screen.ToString());
            // The league jump enables the league list's SpringPanel and leaves the goods list's
            // disabled.
            LobbyGUIManager.Instance.Shop.OnClickLEAGUE_GO();
            Assert.True(PlayerLoop.Find("ScrollViewGoogs").GetComponent<SpringPanel>().enabled == false);
            Assert.True(Util.FindChildRecursive(LobbyGUIManager.Instance.Shop.gameObject, "ScrollViewLeagueShop").GetComponent<SpringPanel>().enabled);
        }
    }
}
