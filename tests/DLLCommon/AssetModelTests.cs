/*
 * Checks small shared-library models by building one object, calling its method or property, and
 * reading the result: wallet initialization and currency sums, remaining buy counts and chest
 * timers, mini-banner conversion to the client type, empty deck layout, and resets of ad-reward
 * counters.
 */
using System;
using DLL_Common.Constraints;
using DLL_Common.Shops;
using DLL_Common.UserAssets;
using DLL_Common.UserAssets.KeyValueProperties;
using Xunit;

namespace Tests.DLLCommon
{
    public class WalletTests
    {
        [Fact]
        public void InitKeepsAnExistingWallet()
        {
            var w = new FinanceAssetWallets();
            w.GOLD.free_cur = 100;
            w.GOLD.paid_cur = 50;
            // InitGoldEntity must keep a wallet that already holds coins; Currency then is free
            // plus paid, 100 + 50 = 150.
            w.InitGoldEntity();
            Assert.Equal(150L, w.GOLD.Currency);
        }

        [Fact]
        public void TicketCurrencyAddsFreeAndPaidWithoutIntOverflow()
        {
            // int.MaxValue + 1 would wrap to a negative int; 2147483648 shows the sum is taken in
            // long.
            var t = new TicketAssets { free_cur = int.MaxValue, paid_cur = 1 };
            Assert.Equal(2147483648L, t.Currency);
        }
    }

    public class CountersAndTimersTests
    {
        static readonly DateTime T0 = new DateTime(2020, 1, 1);

        [Fact]
        public void RemainingBuyCountIsMaxMinusBought()
        {
            // 3 allowed minus 1 bought leaves 2.
            Assert.Equal(2, new BuyCountInfo { maxcnt = 3, boughtcnt = 1 }.remaincnt);
        }

        [Fact]
        public void ChestRemainTimeIsWholeSecondsUntilNext()
        {
            // 90.7 s until next_dt gives 90: the fraction is dropped, not rounded.
            var c = new FreeBonusChests.ChestNode { rct_dt = T0, next_dt = T0.AddSeconds(90.7) };
            Assert.Equal(90, c.RemainTime);
        }

        [Fact]
        public void MiniBannerToClientCopiesFieldsAndRemainingSeconds()
        {
            // end_dt a minute before cur_dt yields remainsec -60, so a remaining time can go
            // negative.
            var kv = new kvMiniBanner { SICODE = 9, bundle = "b", prefab = "p", isExpire = true, cur_dt = T0, end_dt = T0.AddMinutes(-1) };
            MiniBanner m = kv.ToClient();
            // SICODE is compared with 9L because the client field holds a long, and boxed values
            // of different types are unequal.
            Assert.Equal(new object[] { 9L, "b", "p", true, -60 }, new object[] { m.SICODE, m.bundle, m.prefab, m.isExpire, m.remainsec });
        }
    }

    public class DeckAndViewAdTests
    {
        [Fact]
        public void InitEmptyMakesOneBasedSlotsUpToTheMaxima()
        {
            var d = new DeckData();
            d.InitEmpty();
            Assert.Equal(CommonConstraints.Deck_CaptainSlot_Max, d.captainSlots.Count);
            Assert.Equal(CommonConstraints.Deck_ShipSlot_Max, d.shipSlots.Count);
            Assert.Equal(CommonConstraints.Deck_MDiceSlot_Max, d.mdiceSlots.Count);
            Assert.Empty(d.adiceSlots);
            // Crew slot indices run 1 to 6, one-based; the other slot lists are sized by their
            // constants and adiceSlots stays empty.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, d.crewSlots.ConvertAll(s => s.idx));
        }

        [Fact]
        public void GameResultInitializeZeroesEveryCounter()
        {
            var r = new ViewAdGameResult { wincnt = 1, gold = 2, combo = 3, ko = 4, boss = 5 };
            r.Initialize();
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { r.wincnt, r.gold, r.combo, r.ko, r.boss });
        }

        [Fact]
        public void ChestCardInitializeZeroesCountsButKeepsOpenTime()
        {
            var open = new DateTime(2021, 5, 6);
            var c = new ViewAdChestCard { chestidx = 1, opencnt = 2, type = 3, cardid = 4, cnt = 5, open_dt = open };
            c.Initialize();
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { c.chestidx, c.opencnt, c.type, c.cardid, c.cnt });
            // Initialize zeroes the counters but leaves open_dt as set.
            Assert.Equal(open, c.open_dt);
        }
    }
}
