/*
 * Tests weighted bot-template choice by level and experience-deck choice by prefab. T and D build
 * rows, while Bots and Decks fill a table and call Optimize before any selection; each test then
 * draws with a seeded Random.
 */
using System.Collections.Generic;
using System.Linq;
using DLL_DataTables.Bot;
using Xunit;

namespace Tests.DLLDataTables
{
    public class BotTests
    {
        static BotTemplate T(int idx, int level, int rate)
        {
            return new BotTemplate { idx = idx, bot_level = level, apear_rate = rate };
        }

        static Bot_Datatable Bots(params BotTemplate[] rows)
        {
            var t = new Bot_Datatable();
            t.bot_template.AddRange(rows);
            t.Optimize();
            return t;
        }

        [Fact]
        public void SelectionFollowsWeightsAndSkipsZeroWeightRows()
        {
            // Level 1 weights are 1, 0 and 4 for rows 1, 2 and 3; row 4 is level 2 and never
            // chosen for level 1.
            var t = Bots(T(1, 1, 1), T(2, 1, 0), T(3, 1, 4), T(4, 2, 9));
            var rand = new System.Random(42);
            var picks = new List<int>();
            BotTemplate pick;
            for (int i = 0; i < 500; i++)
            {
                Assert.True(t.TrySelectBotTemplate(rand, 1, out pick));
                picks.Add(pick.idx);
            }
            Assert.Equal(new[] { 1, 3 }, picks.Distinct().OrderBy(x => x));
            // Row 3 should take about 4/5 of 500 draws, near 400; the range allows for random
            // spread.
            Assert.InRange(picks.Count(x => x == 3), 330, 470);
        }

        [Fact]
        public void UnknownLevelIsFalseAndAllZeroLevelIsTrueWithNull()
        {
            var t = Bots(T(1, 1, 1), T(2, 3, 0));
            BotTemplate pick;
            // A level with no rows returns false; a level whose rows all weigh 0 returns true with
            // a null pick, so callers must check the pick as well.
            Assert.False(t.TrySelectBotTemplate(new System.Random(1), 2, out pick));
            Assert.Null(pick);
            Assert.True(t.TrySelectBotTemplate(new System.Random(1), 3, out pick));
            Assert.Null(pick);
        }

        static ExperienceDeck D(int deck, string prefab)
        {
            return new ExperienceDeck { deck = deck, shop_prefeb_name = prefab };
        }

        static ExpDeckDatatable Decks()
        {
            var t = new ExpDeckDatatable();
            // Decks 1 and 2 use prefab "a"; deck 3, with three rows, uses "b".
            t.experiencedeck_list.AddRange(new[] { D(1, "a"), D(1, "a"), D(2, "a"), D(3, "b"), D(3, "b"), D(3, "b") });
            t.Optimize();
            return t;
        }

        [Fact]
        public void TrySelectDeckReturnsEveryRowOfTheDeckOfThatPrefab()
        {
            var rows = Decks().TrySelectDeck("b", new System.Random(3));
            Assert.Equal(new[] { 3, 3, 3 }, rows.Select(r => r.deck).ToArray());
        }

        [Fact]
        public void KnownPrefabPicksAmongItsOwnDecksAndUnknownPrefabAmongAll()
        {
            var t = Decks();
            var rand = new System.Random(5);
            var own = new HashSet<int>();
            var any = new HashSet<int>();
            for (int i = 0; i < 100; i++)
            {
                // "a" always yields one whole deck, 1 or 2; an unknown prefab falls back to any
                // deck, and the row count equals that deck's full row count.
                own.Add(t.TrySelectDeck("a", rand).Select(r => r.deck).Distinct().Single());
                var rows = t.TrySelectDeck("zzz", rand);
                any.Add(rows.Select(r => r.deck).Distinct().Single());
                Assert.Equal(t.experiencedeck_list.Count(r => r.deck == rows[0].deck), rows.Count);
            }
            Assert.Equal(new[] { 1, 2 }, own.OrderBy(x => x));
            Assert.Equal(new[] { 1, 2, 3 }, any.OrderBy(x => x));
        }

        [Fact]
        public void ValidThrowsOnlyWhenThereAreNoDecks()
        {
            var empty = new ExpDeckDatatable();
            empty.Optimize();
            // Valid throws on an optimized empty table and returns normally once decks exist.
            Assert.Throws<System.Exception>(() => empty.Valid());
            Decks().Valid();
        }
    }
}
