/*
 * Checks the static constraint values: the conversion tests call CommonConstraints helpers, and
 * the loader tests add name/value nodes to a ConstraintsLoader, run MappingToGameConstraints and
 * read the matching static field back by reflection. Each loader test puts the old field value
 * back in a finally block. Sharing the Constraints collection keeps xUnit from running both
 * classes at once, so the conversions never see an overridden value.
 */
using System.Collections.Generic;
using System.Reflection;
using DLL_Common.Constraints;
using Xunit;

namespace Tests.DLLCommon
{
    // Same collection: the loader tests change statics the conversion tests read.
    [Collection("Constraints")]
    public class CurrencyConversionTests
    {
        [Fact]
        public void GoldShortfallOf550CostsFortyFourGems()
        {
            Assert.Equal(44, CommonConstraints.ConvertGoldIntoGem(550));
        }

        [Fact]
        public void GoldShortfallFractionRoundsUpToAWholeGem()
        {
            Assert.Equal(1, CommonConstraints.ConvertGoldIntoGem(1));
        }

        [Fact]
        public void MissingMedalsCostATenthOfTheGemPriceRoundedUp()
        {
            // 3 × 7 = 21, a tenth of that is 2.1, rounded up to 3.
            Assert.Equal(3L, CommonConstraints.MedalToGem(3, 7));
        }
    }

    [Collection("Constraints")]
    public class ConstraintsLoaderTests
    {
        static object Map(bool gameRoom, string name, string value)
        {
            // Only the reflection lookup trims the name; the node keeps the padded name, so the
            // loader's own trimming is what gets tested.
            var type = gameRoom ? typeof(GameRoomConstraints) : typeof(CommonConstraints);
            FieldInfo field = type.GetField(name.Trim());
            // The old value is saved first so the finally block restores it even if mapping
            // throws.
            object old = field.GetValue(null);
            var loader = new ConstraintsLoader();
            var list = gameRoom ? loader._GameRoomConstraints : loader._CommonConstraints;
            list.Add(new ConstraintsLoader.Node { name = name, value = value });
            try
            {
                loader.MappingToGameConstraints();
                return field.GetValue(null);
            }
            finally { field.SetValue(null, old); }
        }

        /// <summary>
        /// Rows show the rules by field type: padded names still match, "2.9" into an int gives 2,
        /// " 7 " into a long gives 7, 50.5 stays a float, a string keeps its spaces, "60.9" into a
        /// long gives 60, and 2.25 stays a double.
        /// </summary>
        [Theory]
        [InlineData(false, " Profile_Saved_Count ", "2.9", 2)]
        [InlineData(false, "Deck_Max", " 7 ", 7L)]
        [InlineData(false, "Gold_to_Gem_v1", "50.5", 50.5f)]
        [InlineData(false, "termsofservice", " tos ", " tos ")]
        [InlineData(true, "TimeOut_Ask", "12", 12)]
        [InlineData(true, "TimeOut_WaitJoin", "60.9", 60L)]
        [InlineData(true, "Delay_RollingDice", "2.25", 2.25)]
        public void OverrideIsWrittenOntoTheStaticField(bool gameRoom, string name, string value, object expected)
        {
            Assert.Equal(expected, Map(gameRoom, name, value));
        }

        [Fact]
        public void FractionIsReadWithADotUnderACommaCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, yet "2.25" must still read as 2.25, so parsing
            // does not follow the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.25, Map(true, "Delay_RollingDice", "2.25"));
                Assert.Equal(2, Map(false, "Profile_Saved_Count", "2.9"));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void BadNodesAreSkippedAndLaterNodesStillApply()
        {
            FieldInfo rank = typeof(CommonConstraints).GetField("RankPoint_Max");
            FieldInfo refresh = typeof(CommonConstraints).GetField("Profile_Refresh_Time");
            object oldRank = rank.GetValue(null), oldRefresh = refresh.GetValue(null);
            var loader = new ConstraintsLoader();
            // "abc" cannot be parsed, the null name is skipped, and lower-case "rankpoint_max"
            // matches no field, so names are case-sensitive; the last node must still apply.
            loader._CommonConstraints.AddRange(new List<ConstraintsLoader.Node> {
                new ConstraintsLoader.Node { name = "RankPoint_Max", value = "abc" },
                new ConstraintsLoader.Node { name = null, value = "1" },
                new ConstraintsLoader.Node { name = "rankpoint_max", value = "5" },
                new ConstraintsLoader.Node { name = "Profile_Refresh_Time", value = "42" },
            });
            try
            {
                loader.MappingToGameConstraints();
                // RankPoint_Max stays at 100000 since neither RankPoint node changed it.
                Assert.Equal(100000, rank.GetValue(null));
                Assert.Equal(42, refresh.GetValue(null));
            }
            finally { rank.SetValue(null, oldRank); refresh.SetValue(null, oldRefresh); }
        }
    }
}
