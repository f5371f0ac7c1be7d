/*
 * Checks Shop_StableProductsDataTable. Optimize indexes rows from the common, daily card and
 * stable package corners by SICODE and parses each package's bracketed bbid text. GetCornerDesc
 * returns a row only when it has the requested type, and Valid requires a beginner package and
 * unique codes. A multi-card daily price is checked to be the sum of the single prices over a
 * half-open range.
 */
using System;
using DLL_Common.Enums;
using DLL_DataTables.Shops;
using Xunit;

namespace Tests.DLLDataTables
{
    public class ShopTests
    {
        static StablePackageDesc Pack(long code, ePackType type, string bbids)
        {
            return new StablePackageDesc { SICODE = code, pack_type = type, arr_dp_bbid = bbids };
        }

        /// <summary>
        /// Every shop holds common code 10 and daily card code 20, so a package can collide with
        /// them through its code.
        /// </summary>
        static Shop_StableProductsDataTable Shop(params StablePackageDesc[] packs)
        {
            var t = new Shop_StableProductsDataTable();
            t.corner_common.Add(new CommonProductDesc { SICODE = 10 });
            t.corner_dailycard.Add(new DailyCardDesc { SICODE = 20 });
            t.corner_stablepackage.AddRange(packs);
            t.Optimize();
            return t;
        }

        [Fact]
        public void GetCornerDescFindsTheRowOnlyAsItsOwnType()
        {
            var t = Shop(Pack(30, ePackType.SB_Beginner, "[1]"));
            Assert.Same(t.corner_dailycard[0], t.GetCornerDesc<DailyCardDesc>(20));
            // Code 20 exists but as a daily card, so asking for a common product returns null, the
            // same as for an unknown code.
            Assert.Null(t.GetCornerDesc<CommonProductDesc>(20));
            Assert.Null(t.GetCornerDesc<DailyCardDesc>(99));
        }

        [Fact]
        public void PackageBbidListIsParsedFromBracketedText()
        {
            var t = Shop(Pack(30, ePackType.SB_Beginner, "[4,7,9]"));
            Assert.Equal(new[] { 4, 7, 9 }, t.corner_stablepackage[0].bbid_list);
            t.Valid();
            // Empty brackets give an empty list.
            Assert.Empty(Shop(Pack(30, ePackType.SB_Beginner, "[]")).corner_stablepackage[0].bbid_list);
        }

        [Fact]
        public void SicodeSharedAcrossCornersKeepsTheEarlierCornerAndFailsValid()
        {
            // The package reuses code 10: the lookup keeps the common product row, and Valid fails
            // with a generic message.
            var t = Shop(Pack(10, ePackType.SB_Beginner, "[1]"));
            Assert.IsType<CommonProductDesc>(t.GetCornerDesc<IShopCornerDesc>(10));
            var e = Assert.Throws<Exception>(() => t.Valid());
            Assert.Equal("Shop_StableProductsDataTable Valid", e.Message);
        }

        [Fact]
        public void ValidNeedsABeginnerPackAndReportsItBeforeDuplicates()
        {
            // Code 10 collides here too, but the missing beginner pack is the error Valid reports.
            var t = Shop(Pack(10, ePackType.SB_BattleBoard, "[1]"), Pack(31, ePackType.SB, "[1]"));
            var e = Assert.Throws<Exception>(() => t.Valid());
            Assert.Equal("do not have BeginnerPack", e.Message);
        }

        [Fact]
        public void MultiPriceIsTheSumOfTheNextSinglePrices()
        {
            var p = new DailycardPrice { default_price = 100, inc_price = 10 };
            Assert.Equal(100, p.GetOneCardPrice(0));
            // GetMultiCardPrice(2, 4) covers indexes 2 and 3 only, so 250 is GetOneCardPrice(2) +
            // GetOneCardPrice(3).
            Assert.Equal(250, p.GetMultiCardPrice(2, 4));
            p = new DailycardPrice { default_price = 7, inc_price = 3 };
            // Sweeps every b up to m and compares with the sum over b..m-1, so b equal to m must
            // give 0.
            for (int b = 0; b < 6; b++)
                for (int m = b; m < 9; m++)
                {
                    long sum = 0;
                    for (int i = b; i < m; i++) sum += p.GetOneCardPrice(i);
                    Assert.Equal(sum, p.GetMultiCardPrice(b, m));
                }
        }
    }
}
