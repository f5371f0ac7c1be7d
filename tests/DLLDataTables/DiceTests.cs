/*
 * Checks DiceDataTable. Optimize turns each move die's gauge strings into ordered sections,
 * collects the number rows of the die's type, and attaches its price row by idx. Valid then
 * rejects battle dice whose number rows don't match their side count, dice without numbers or
 * prices, and duplicate idx values. Table builds one MDTwoSection move die with idx 1 and a
 * matching price row, and Battle adds a battle die with numbers 1..nums.
 */
using System;
using System.Linq;
using DLL_DataTables.UserAssets;
using Xunit;

namespace Tests.DLLDataTables
{
    public class DiceTests
    {
        /// <summary>
        /// Each gauge argument is "min~max" text for its section, and an empty string leaves that
        /// section out of gage_list.
        /// </summary>
        static DiceDataTable Table(string low = "", string mid = "", string high = "", string special = "")
        {
            var t = new DiceDataTable();
            t.movedice_list.Add(new MoveDiceDesc { idx = 1, ref_type = MoveDiceType.MDTwoSection, gageLow = low, gageMiddle = mid, gageHigh = high, gageSpecial = special });
            t.movedice_price_list.Add(new MoveDicePriceDesc { idx = 1 });
            return t;
        }

        static void Battle(DiceDataTable t, int idx, int side, int nums)
        {
            t.battledice_list.Add(new BattleDiceDesc { idx = idx, side = side });
            for (int i = 0; i < nums; i++)
                t.battledice_numlist.Add(new BattleDiceNum { idx = idx, diceNum = i + 1 });
        }

        [Fact]
        public void OptimizeParsesGageRangesWithBoundsInEitherOrder()
        {
            // Middle is given as 30~10 and comes out as min 10, max 30; the empty high gauge and
            // the special "5" add no entry.
            var t = Table("1~6", "30~10", "", "5");
            t.Optimize();
            var g = t.dic_movedice[1].gage_list;
            Assert.Equal(new[] { DiceSection.Low, DiceSection.Middle }, g.Select(x => x.section).ToArray());
            Assert.Equal(new[] { 1, 10 }, g.Select(x => x.min));
            Assert.Equal(new[] { 6, 30 }, g.Select(x => x.max));
            Assert.Same(t.movedice_price_list[0], t.dic_movedice[1].price_desc);
        }

        [Fact]
        public void NumberRangesTakeOnlyRowsOfTheDiesTypeInRowOrder()
        {
            var t = Table();
            // Only MDTwoSection rows count for this die. The MDBasic 9 is ignored, High keeps 5
            // then 2 in row order, and no Middle key is created.
            t.movedice_numlist.Add(new MoveDiceSectionDesc { type = MoveDiceType.MDTwoSection, section = DiceSection.High, number = 5 });
            t.movedice_numlist.Add(new MoveDiceSectionDesc { type = MoveDiceType.MDBasic, section = DiceSection.High, number = 9 });
            t.movedice_numlist.Add(new MoveDiceSectionDesc { type = MoveDiceType.MDTwoSection, section = DiceSection.High, number = 2 });
            t.movedice_numlist.Add(new MoveDiceSectionDesc { type = MoveDiceType.MDTwoSection, section = DiceSection.Low, number = 2 });
            t.Optimize();
            var r = t.dic_movedice[1].dic_numberRange;
            Assert.Equal(new[] { 5, 2 }, r[DiceSection.High]);
            Assert.Equal(new[] { 2 }, r[DiceSection.Low]);
            Assert.Equal(2, r.Count);
        }

        [Fact]
        public void ValidReportsASideCountMismatchWithTheDiesOwnCount()
        {
            var t = Table();
            Battle(t, 7, 6, 6);
            // Die 7 has 6 numbers for 6 sides and passes; die 8 has 4 for 6, and the message names
            // its idx, side count and number count.
            Battle(t, 8, 6, 4);
            t.Optimize();
            var e = Assert.Throws<Exception>(() => t.Valid());
            Assert.Equal("battledice_desc idx : 8 side [6] no match dic_battledicenums [4]", e.Message);
        }

        [Fact]
        public void ValidThrowsForABattleDieWithoutNumbers()
        {
            var t = Table();
            // Without any number rows, die 8 fails with its own message rather than with a count
            // mismatch.
            Battle(t, 8, 6, 0);
            t.Optimize();
            Assert.Contains("idx : 8 no exits", Assert.Throws<Exception>(() => t.Valid()).Message);
        }

        [Fact]
        public void ValidThrowsForAMoveDieWithoutPriceOrWithADuplicateIdx()
        {
            var noPrice = Table();
            noPrice.movedice_price_list.Clear();
            noPrice.Optimize();
            Assert.Throws<Exception>(() => noPrice.Valid());

            var dup = Table();
            // A second row with idx 1, taken from a fresh table, leaves the lookup on the first
            // row, yet Valid still throws.
            dup.movedice_list.Add(Table().movedice_list[0]);
            dup.Optimize();
            Assert.Same(dup.movedice_list[0], dup.dic_movedice[1]);
            Assert.Throws<Exception>(() => dup.Valid());
        }
    }
}
