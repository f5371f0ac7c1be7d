/*
 * Checks the lobby's exchanges with the server: check-in at start, paying a gold shortfall with
 * gems, the gem shop prompt, skipping the guide and the ad offer. Each test compares the client's
 * copy in MyUserData with the server's account, reached through ServerWallet, after waiting for
 * the reply. The account starts with 1000 gold and 100 gems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DLL_Common.Enums;
using DLL_Common.UserAssets;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    public class LobbyServerTests : SceneTest
    {
        /// <summary>
        /// The server's own wallet, as opposed to the copy in MyUserData.
        /// </summary>
        FinanceAssetWallets ServerWallet { get { return server.state.account.fcPack; } }

        [Fact]
        public void StartChecksInAndTheLobbyShowsTheWallet()
        {
            Assert.Equal("Captain", MyUserData.instance.srvData.accPrimeIf.nick);
            Assert.Equal("1,000", Label("Label_Gold"));
            Assert.Equal("100", Label("Label_Gem"));
        }

        [Fact]
        public void StartChecksInBeforeItReadsTheFirstCommand()
        {
            // Runs Program.Main from scratch against this server's port with one command on stdin.
            // No "error:" line in the log means check-in finished before the command ran.
            PlayerLoop.Clear();
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "ws://127.0.0.1:" + server.Port + "/lobby");
            Console.SetIn(new StringReader("open Popup_Mailbox"));
            Program.Main();
            Assert.DoesNotContain("error:", screen.ToString());
        }

        [Fact]
        public void ClientLoadedChestDropsItsBoosterCard()
        {
            var items = new List<ItemCommonDesc>();
            int rcid = 0;
            // Chest 1001 with a seeded Random returns "ok" and at least one crew or captain card.
            Assert.Equal("ok", ConfigData.theTCBoxDataTable.PopItems(1001, new Random(1), items, 0, ref rcid));
            Assert.Contains(items, i => i.type == (int)RewardType.Reward_ITM_CrewCard || i.type == (int)RewardType.Reward_ITM_CaptainCard);
        }

        [Fact]
        public void GoldShortfallIsPaidInGemsThroughTheServer()
        {
            // A shortfall of 550 gold costs 44 gems: gems go from 100 to 56 and gold from 1000 to
            // 1550 on both sides.
            Program.Open("Popup_Notenough", "550");
            Assert.Equal("44", Label("Label_Num"));
            PlayerLoop.Tap("Button_OK");
            Until(() => MyUserData.instance.srvData.fcPack.GEM.Currency == 56);
            Assert.Equal(1550, MyUserData.instance.srvData.fcPack.GOLD.Currency);
            Assert.Equal(56, ServerWallet.GEM.Currency);
            Assert.Equal(1550, ServerWallet.GOLD.Currency);
            Assert.Equal("1,550", Label("Label_Gold"));
            Assert.False(Shown("Popup_Notenough"));
        }

        [Fact]
        public void TooFewGemsAsksAndOkGoesToTheGemShop()
        {
            // 5000 gold would need more gems than the 100 held, so OK opens the common prompt. Its
            // OK goes to the shop without spending gems.
            Program.Open("Popup_Notenough", "5000");
            PlayerLoop.Tap("Button_OK");
            Assert.True(Shown("Popup_Common0"));
            Assert.False(Shown("Popup_Notenough"));
            PlayerLoop.Tap("Button_OK");
            Assert.False(Shown("Popup_Common0"));
            Assert.True(PlayerLoop.Find("Shop") != null);
            Assert.Equal(100, ServerWallet.GEM.Currency);
        }

        [Fact]
        public void DecliningTheShopPromptStaysInTheLobby()
        {
            Program.Open("Popup_Notenough", "5000");
            PlayerLoop.Tap("Button_OK");
            PlayerLoop.Tap("Button_Cancel");
            Assert.False(Shown("Popup_Common0"));
            Assert.Null(PlayerLoop.Find("Shop"));
        }

        [Fact]
        public void CancelOrNoShortfallChangesNoWallet()
        {
            // Cancel closes with no request. A shortfall of 0 shows 0 gems, and OK still gets a
            // wallet back with unchanged values.
            Program.Open("Popup_Notenough", "550");
            PlayerLoop.Tap("Button_Cancel");
            Assert.False(Shown("Popup_Notenough"));
            Program.Open("Popup_Notenough", "0");
            Assert.Equal("0", Label("Label_Num"));
            FinanceAssetWallets before = MyUserData.instance.srvData.fcPack;
            PlayerLoop.Tap("Button_OK");
            // The wait detects the reply by the wallet object being replaced, since its values
            // stay the same.
            Until(() => MyUserData.instance.srvData.fcPack != before);
            Assert.Equal(100, ServerWallet.GEM.Currency);
            Assert.Equal(1000, ServerWallet.GOLD.Currency);
            Assert.Equal("1,000", Label("Label_Gold"));
        }

        [Fact]
        public void ServerRefusalShowsItsErrorAndLeavesTheWallet()
        {
            // The server's gems are cut to 10 while the client still shows 100, so the 44-gem
            // request fails and the server's error text is shown.
            ServerWallet.GEM.free_cur = 10;
            ServerWallet.GEM.paid_cur = 0;
            Program.Open("Popup_Notenough", "550");
            PlayerLoop.Tap("Button_OK");
            Until(() => Shown("Popup_Common0"));
            Assert.Equal("젬이 부족합니다.", Label("Label_Description"));
            Assert.Equal(100, MyUserData.instance.srvData.fcPack.GEM.Currency);
            Assert.Equal(1000, ServerWallet.GOLD.Currency);
        }

        [Fact]
        public void SkippingTheGuideReachesTheServer()
        {
            Program.Open("Tutorial_Skip_Popup", "");
            PlayerLoop.Tap("Button_Skip");
            Assert.False(Shown("Tutorial_Skip_Popup"));
            // After Skip, every guide entry is done on both client and server.
            Until(() => MyUserData.instance.srvData.guide_list.All(g => g.bDone));
            Assert.True(server.state.account.guide_list.All(g => g.bDone));
        }

        [Fact]
        public void CancellingTheGuideSkipKeepsTheGuide()
        {
            Program.Open("Tutorial_Skip_Popup", "");
            PlayerLoop.Tap("Button_Cancle");
            Assert.False(Shown("Tutorial_Skip_Popup"));
            // After Button_Cancle, guide_list[1] is still not done.
            Assert.False(server.state.account.guide_list[1].bDone);
        }

        [Theory]
        [InlineData("Button_Yellow", true)]
        [InlineData("Button_close", false)]
        public void AdOfferShowsItsRewardAndHandsBackTheChoice(string button, bool watch)
        {
            bool? answer = null;
            // The page takes a ViewAdType and a callback. GEM shows a reward of x10; Yellow
            // answers true and close answers false, and either closes the page.
            PageManager.Instance.OpenPageParamDele<ViewAdType, bool>("Popup_Show_AD", ViewAdType.GEM, w => answer = w);
            Assert.Contains("label Label_RewardNum: x10", PlayerLoop.Screen());
            Assert.Equal("무료 젬", Label("Label_Title"));
            PlayerLoop.Tap(button);
            Assert.Equal(watch, answer);
            Assert.False(Shown("Popup_Show_AD"));
        }
    }
}
