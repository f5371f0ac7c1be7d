/*
 * Exercises the chest drop tables. A chest row points to drop classes. A Fix class draws straight
 * from a drop list. A Booster class picks a set row weighted by rarity, and that row's count rows
 * then draw a number of entries from a drop list. Box builds one shared fixture in which every
 * link resolves, Ready runs the drop list's Optimize before the TCBox Optimize, and Pop asserts
 * the "ok" result and the resolved chest id. Other tests cover group chests keyed by bbid, the
 * error strings PopItems returns, the broken links Optimize throws on, and the bonus chest tables
 * that choose which box to open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DLL_Common.Enums;
using DLL_Common.UserAssets;
using DLL_DataTables.DropContainers;
using DLL_DataTables.Rewards;
using Xunit;
using DC = DLL_DataTables.DropContainers.TCBoxDropClassInfo.DCType;

namespace Tests.DLLDataTables
{
    public class ChestDropTests
    {
        /// <summary>
        /// Rows that share an idx form one list to draw from, and rarity acts as the draw weight
        /// within it: a row of rarity 0 is never picked in these tests. Gold rows carry their range
        /// in v1..v2, while card rows carry the card id in v1 and the amount range in v2..v3.
        /// </summary>
        static void Item(DropList_DataTable d, int idx, int rarity, RewardType t, int v1, int v2, int v3) =>
            d.drop_item_list.Add(new DropItemInfo { idx = idx, rarity = rarity, type = t, v1 = v1, v2 = v2, v3 = v3 });
        /// <summary>
        /// Adds a drop class row: Fix classes point ref_idx at a drop list idx, Booster classes at
        /// a boost set idx. All rows under one idx apply in order, as chest 100 shows with its gold
        /// then its ship card.
        /// </summary>
        static void Class(TCBox_DataTable t, int idx, DC type, int refIdx) =>
            t.dropclass_list.Add(new TCBoxDropClassInfo { idx = idx, type = type, ref_idx = refIdx });
        /// <summary>
        /// Adds a boost set row; rows sharing an idx compete by rarity weight, and the chosen row's
        /// ref_idx names the count rows to use.
        /// </summary>
        static void Set(TCBox_DataTable t, int idx, int rarity, int refIdx) =>
            t.boost_set_list.Add(new TCBoxBoost_SetInfo { idx = idx, rarity = rarity, ref_idx = refIdx });
        /// <summary>
        /// Adds a count row: count items are drawn from drop list ref_idx, and that count replaces
        /// the drawn card's own amount.
        /// </summary>
        static void Count(TCBox_DataTable t, int gidx, int count, int refIdx) =>
            t.boost_set_countinfo_list.Add(new TCBoxBoost_CountInfo { gidx = gidx, count = count, ref_idx = refIdx });

        // 100: Fix gold 10..20, then a booster whose only weighted set draws 2 ship cards.
        // 101: Fix crew card 8 x1..4 (card 7 has rarity 0). 102: sets weigh 0. 103: count 0.
        // 500: group chest, bbid 1 -> chest 100, bbid 2 -> missing chest 999.
        static TCBox_DataTable Box(DropList_DataTable dl)
        {
            Item(dl, 1, 1, RewardType.Reward_FC_Gold, 10, 20, 0);
            Item(dl, 2, 0, RewardType.Reward_ITM_CrewCard, 7, 1, 1);
            Item(dl, 2, 3, RewardType.Reward_ITM_CrewCard, 8, 1, 4);
            Item(dl, 3, 1, RewardType.Reward_ITM_ShipCard, 9, 5, 6);
            // The drop list is optimized before TCBox Optimize checks links into it; Ready and the
            // link tests both keep that order.
            dl.Optimize();
            var t = new TCBox_DataTable();
            // Chests 100..103 map to drop classes 10..13 through ref_idx = chest - 90.
            foreach (var c in new[] { 100, 101, 102, 103 })
                t.tcbox_list.Add(new TCBoxPrimeInfo { tcbox_idx = c, ref_idx = c - 90 });
            // Chest 500 has no ref_idx of its own; PopItems resolves it through group 7 by the
            // bbid it is given.
            t.tcbox_list.Add(new TCBoxPrimeInfo { tcbox_idx = 500, tcboxgroup_idx = 7 });
            t.tcboxgroup_list.Add(new TCBoxGroupNode { refidx = 7, bbid = 1, tcbox_idx = 100 });
            t.tcboxgroup_list.Add(new TCBoxGroupNode { refidx = 7, bbid = 2, tcbox_idx = 999 });
            Class(t, 10, DC.Fix, 1); Class(t, 10, DC.Booster, 20); Class(t, 11, DC.Fix, 2);
            Class(t, 12, DC.Booster, 21); Class(t, 13, DC.Booster, 22);
            // Set 20 weighs 0 against 5, so count 30 is always chosen; set 21 holds only a zero
            // weight, which PopItems reports as setmaxra_is_zero.
            Set(t, 20, 0, 31); Set(t, 20, 5, 30); Set(t, 21, 0, 30); Set(t, 22, 1, 32);
            // Count 32 asks for 0 items, and PopItems reports this with the count row's gidx 32
            // and ref_idx 3 in the error text.
            Count(t, 30, 2, 3); Count(t, 31, 1, 2); Count(t, 32, 0, 3);
            return t;
        }

        static TCBox_DataTable Ready()
        {
            var dl = new DropList_DataTable();
            var t = Box(dl);
            // Optimize takes the already optimized drop list so it can resolve the Fix and count
            // links into it.
            t.Optimize(dl);
            return t;
        }

        static List<ItemCommonDesc> Pop(TCBox_DataTable t, int chest, Random rand)
        {
            var items = new List<ItemCommonDesc>();
            int rcid = 0;
            // rcid receives the chest actually opened, so a group chest reports the box it
            // resolved to rather than its own id.
            Assert.Equal("ok", t.PopItems(chest, rand, items, 0, ref rcid));
            Assert.Equal(chest, rcid);
            return items;
        }

        [Fact]
        public void ChestPopsFixDropThenWeightedBoosterSet()
        {
            var t = Ready();
            var rand = new Random(7);
            var golds = new HashSet<int>();
            for (int i = 0; i < 300; ++i)
            {
                var items = Pop(t, 100, rand);
                Assert.Equal(2, items.Count);
                Assert.Equal((int)RewardType.Reward_FC_Gold, items[0].type);
                golds.Add(items[0].v1);
                // The count row's count (2) overrides the card's 5..6 amount.
                Assert.Equal(new[] { (int)RewardType.Reward_ITM_ShipCard, 9, 2 }, new[] { items[1].type, items[1].v1, items[1].v2 });
            }
            // With seed 7 over 300 pops every value from 10 through 20 appears, so both bounds of
            // the gold range are inclusive.
            Assert.Equal(Enumerable.Range(10, 11), golds.OrderBy(g => g));
            var amounts = new HashSet<int>();
            for (int i = 0; i < 200; ++i)
            {
                // Single checks that chest 101, having only one Fix class, yields exactly one item
                // per pop.
                var card = Pop(t, 101, rand).Single();
                Assert.Equal(8, card.v1);
                amounts.Add(card.v2);
            }
            // Amounts 1 and 4 both appear, so the card amount range v2..v3 is inclusive, and card
            // 8 is the only card drawn.
            Assert.Equal(new[] { 1, 2, 3, 4 }, amounts.OrderBy(a => a));
        }

        /// <summary>
        /// Bbid 1 resolves chest 500 to 100 and reports 100 in rcid. Bbid 3 has no group node and
        /// bbid 2 points to the missing chest 999, so both give nochest and leave rcid at 0, as the
        /// unknown chest 42 does. The two error cases still report their chest id.
        /// </summary>
        [Theory]
        [InlineData(500, 1, "ok", 100)]
        [InlineData(500, 3, "nochest", 0)]
        [InlineData(500, 2, "nochest", 0)]
        [InlineData(42, 0, "nochest", 0)]
        [InlineData(102, 0, "setmaxra_is_zero", 102)]
        [InlineData(103, 0, "errorcntnodeinfo_32_3", 103)]
        public void PopItemsResolvesGroupChestsAndReportsErrors(int chest, int bbid, string result, int rcidOut)
        {
            var t = Ready();
            int rcid = 0;
            Assert.Equal(result, t.PopItems(chest, new Random(1), new List<ItemCommonDesc>(), bbid, ref rcid));
            Assert.Equal(rcidOut, rcid);
        }

        // Each case breaks one link of chest > class > set > count > drop list: Optimize refuses it.
        [Theory]
        [InlineData(0, "tcbox_dropclass_error")]
        [InlineData(1, "tcbox_grouplist_error")]
        [InlineData(2, "dropclass_fix_droplist_error")]
        [InlineData(3, "dropclass_booster_setlist_error")]
        [InlineData(4, "setlist_coutlist_error")]
        [InlineData(5, "countlist_droplist_error")]
        public void OptimizeRefusesBrokenLink(int link, string error)
        {
            var dl = new DropList_DataTable();
            var t = Box(dl);
            // Links 0 and 1 add chest 600. With no group index it fails on the missing drop class
            // 77; with group index 77 it fails on the missing group instead.
            if (link < 2) t.tcbox_list.Add(new TCBoxPrimeInfo { tcbox_idx = 600, ref_idx = 77, tcboxgroup_idx = 77 * link });
            // The cast makes link 2 a Fix class and link 3 a Booster class, each pointing at the
            // absent index 77, as the expected error names show.
            if (link == 2 || link == 3) Class(t, 14, (DC)(link - 2), 77);
            if (link == 4) Set(t, 23, 1, 77);
            if (link == 5) Count(t, 33, 1, 77);
            // Optimize throws a plain Exception whose message begins with the error code followed
            // by a space.
            var ex = Assert.Throws<Exception>(() => t.Optimize(dl));
            Assert.StartsWith(error + " ", ex.Message);
        }

        /// <summary>
        /// Builds one game point chest (1) and one free chest (2) that share reward_ref 5 on board
        /// 1. Quality 0 offers boxes 100, 101 and 102 weighted 3, 0 and 1, and quality 1 offers
        /// only box 200. The reward rows tie boxes 100 and 102 to grade 4 under reward refs 5 and
        /// 6.
        /// </summary>
        static BonusChestsDataTable Bonus()
        {
            var t = new BonusChestsDataTable();
            t.gpChest_List.Add(new BonusChests_GamePointChestDesc { chidx = 1, reward_ref = 5, quality_cnt = 3 });
            t.freeChest_List.Add(new BonusChests_FreeChestDesc { chidx = 2, reward_ref = 5 });
            int[,] rows = { { 0, 100, 3 }, { 0, 101, 0 }, { 0, 102, 1 }, { 1, 200, 1 } }; // quality, box, rarity
            for (int i = 0; i < 4; ++i)
                t.quality_list.Add(new BonusChestsQualityDesc { reward_ref = 5, bbid = 1, quality = rows[i, 0], tcbox_id = rows[i, 1], rarity = rows[i, 2] });
            t.rewardinfo_list.Add(new BonusChests_RewardDesc { reward_ref = 5, tcbox_id = 100, bbgrade = 4 });
            t.rewardinfo_list.Add(new BonusChests_RewardDesc { reward_ref = 6, tcbox_id = 102, bbgrade = 4 });
            t.Optimize();
            return t;
        }

        [Fact]
        public void BonusChestDrawsByWeightAndSwitchesToHighQualityAtQualityCount()
        {
            var t = Bonus();
            var rand = new Random(11);
            var normal = new HashSet<int>();
            var free = new HashSet<int>();
            for (int i = 0; i < 100; ++i)
            {
                // A count of 2 is below quality_cnt 3, so PopTCBox draws from quality 0 and leaves
                // init_opc false.
                Assert.False(t.PopTCBox(1, 1, 2, rand).init_opc);
                normal.Add(t.PopTCBox(1, 1, 2, rand).tcbox_idx);
                free.Add(t.PopFreeTCBox(2, 1, rand));
            }
            // Box 101 has weight 0 and never appears; 100 and 102 both do, for game point and free
            // chests alike.
            Assert.Equal(new[] { 100, 102 }, normal.OrderBy(x => x));
            Assert.Equal(new[] { 100, 102 }, free.OrderBy(x => x));
            // A count of 3 reaches quality_cnt, so the draw switches to quality 1 (box 200) and
            // init_opc is set.
            var high = t.PopTCBox(1, 1, 3, rand);
            Assert.True(high.init_opc);
            Assert.Equal(200, high.tcbox_idx);
        }

        [Fact]
        public void FreeChestDrawsWithoutAnyGamePointChest()
        {
            // The free chest draws even with an empty game point chest list, using the quality
            // row's unset quality of 0.
            var t = new BonusChestsDataTable();
            t.freeChest_List.Add(new BonusChests_FreeChestDesc { chidx = 2, reward_ref = 5 });
            t.quality_list.Add(new BonusChestsQualityDesc { reward_ref = 5, bbid = 1, tcbox_id = 100, rarity = 3 });
            t.Optimize();
            Assert.Equal(100, t.PopFreeTCBox(2, 1, new Random(1)));
        }

        [Fact]
        public void PickedRowOfAnotherRewardTypeAddsNothing()
        {
            var dl = new DropList_DataTable();
            // Both rows share idx 1 and weight 5, so each pop picks rum or gold about evenly.
            Item(dl, 1, 5, RewardType.Reward_TC_Rum, 1, 1, 0);
            Item(dl, 1, 5, RewardType.Reward_FC_Gold, 10, 10, 0);
            dl.Optimize();
            var t = new TCBox_DataTable();
            t.tcbox_list.Add(new TCBoxPrimeInfo { tcbox_idx = 100, ref_idx = 10 });
            Class(t, 10, DC.Fix, 1);
            t.Optimize(dl);
            var rand = new Random(3);
            // Pop still asserts "ok" when the rum row is picked, yet that pick adds no item. Over
            // 200 pops this gives about 100 gold items, allowed between 60 and 140.
            int golds = Enumerable.Range(0, 200).Sum(i => Pop(t, 100, rand).Count);
            Assert.InRange(golds, 60, 140);
        }

        [Fact]
        public void BonusChestUnknownChestOrBoardDrawsNoBox()
        {
            var t = Bonus();
            var rand = new Random(1);
            // An unknown chest returns null, while a known chest on an unknown board returns a
            // result whose tcbox_idx is 0; the free draw returns 0 in either case.
            Assert.Null(t.PopTCBox(9, 1, 0, rand));
            Assert.Equal(0, t.PopTCBox(1, 8, 0, rand).tcbox_idx);
            Assert.Equal(0, t.PopFreeTCBox(9, 1, rand));
            Assert.Equal(0, t.PopFreeTCBox(2, 8, rand));
        }

        [Fact]
        public void RewardDescMatchesChestRewardRefGradeAndBox()
        {
            var t = Bonus();
            // The lookup matches the chest's reward_ref, grade and box. Grade 1, box 102 (listed
            // only under reward_ref 6), or a chest of the other kind each give null.
            Assert.Same(t.rewardinfo_list[0], t.getRewardDesc(1, 4, 100));
            Assert.Same(t.rewardinfo_list[0], t.getFreeRewardDesc(2, 4, 100));
            Assert.Null(t.getRewardDesc(1, 1, 100));
            Assert.Null(t.getRewardDesc(1, 4, 102));
            Assert.Null(t.getRewardDesc(2, 4, 100));
            Assert.Null(t.getFreeRewardDesc(1, 4, 100));
        }
    }
}
