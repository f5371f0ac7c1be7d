/*
 * Tests the battle-board table's random map choice, event-tile draws and managed board info. Each
 * test fills a BattleBoardDataTable's lists by hand and calls Optimize before any lookup, then
 * queries it with seeded Random instances so draws repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DLL_DataTables.BattleBoards;
using DLL_DataTables.BattleBoards.Managed;
using Xunit;

namespace Tests.DLLDataTables
{
    // GetEventInfo and ManagedBattleBoardInfo.Get cache statically, so each test uses its own keys.
    public class BoardTests
    {
        // Board 1 weighs kinds 2/3/5 as 0/4/1; board 2 has no layout rows; board 3 is not listed.
        static BattleBoardDataTable Table()
        {
            var t = new BattleBoardDataTable();
            t.boardList.Add(new BattleBoardDesc { idx = 1 });
            t.boardList.Add(new BattleBoardDesc { idx = 2 });
            // Each row is bbid, kind, kind_rate; the last row gives the unlisted board 3 a layout.
            int[,] rows = { { 1, 2, 0 }, { 1, 3, 4 }, { 1, 5, 1 }, { 3, 5, 1 } };
            for (int i = 0; i < 4; ++i)
                t.initFortressList.Add(new InitFortressDesc { bbid = rows[i, 0], kind = rows[i, 1], kind_rate = rows[i, 2] });
            // Templates: two of kind 1 and one each of kinds 2, 3 and 5.
            foreach (var kind in new[] { 1, 1, 2, 3, 5 })
                t.fortress_template.Add(new FortressTemplate { kind = kind });
            t.Optimize();
            return t;
        }

        [Fact]
        public void SelectMapPicksTemplatesOfAWeightedKind()
        {
            var t = Table();
            var rand = new Random(5);
            var kinds = new HashSet<int>();
            for (int i = 0; i < 100; ++i)
            {
                List<FortressTemplate> map;
                // The map is every template of the drawn kind, one each for kinds 3 and 5; kind 2
                // weighs 0 and never comes up in 100 draws.
                Assert.True(t.TrySelectMap(rand, 1, out map));
                kinds.Add(map.Single().kind);
            }
            Assert.Equal(new[] { 3, 5 }, kinds.OrderBy(k => k));
        }

        [Fact]
        public void SelectMapFallsBackToKindOneAndRefusesUnlistedBoard()
        {
            var t = Table();
            List<FortressTemplate> map;
            // Board 2 has no layout rows, so it falls back to both kind-1 templates, as does the
            // tutorial map; board 3 has a layout row but is not in boardList, so it fails with a
            // null map.
            Assert.True(t.TrySelectMap(new Random(1), 2, out map));
            Assert.Equal(new[] { 1, 1 }, map.Select(x => x.kind));
            Assert.True(t.TrySelectTutoMap(out map));
            Assert.Equal(new[] { 1, 1 }, map.Select(x => x.kind));
            Assert.False(t.TrySelectMap(new Random(1), 3, out map));
            Assert.Null(map);
        }

        [Fact]
        public void EventInfoLinksEffectsDrawsByRarityAndIsCached()
        {
            var t = new BattleBoardDataTable();
            // Events 11, 12 and 13 under key 7301 get rarities 0, 2 and 1.
            for (int e = 11; e <= 13; ++e)
                t.event_rc_list.Add(new EventRaiseDesc { kidx = 7301, rarity = new[] { 0, 2, 1 }[e - 11], evt_idx = e });
            // Event 12 has two effect rows, event 11 one, event 13 none, which leaves its effect
            // list null.
            t.eventList.Add(new EventSkillEffectDesc { evtidx = 11 });
            t.eventList.Add(new EventSkillEffectDesc { evtidx = 12, ev1 = 1 });
            t.eventList.Add(new EventSkillEffectDesc { evtidx = 12, ev1 = 2 });
            t.Optimize();

            var info = BattleBoard_EventTile_EventInfo_List.GetEventInfo(7301, t);
            Assert.Equal(new[] { 11, 12, 13 }, info.rclist.Select(n => n.desc.evt_idx));
            Assert.Equal(new[] { 1, 2 }, info.rclist[1].evtEffectList.Select(e => e.ev1));
            Assert.Null(info.rclist[2].evtEffectList);
            var rand = new Random(9);
            var hits = new HashSet<int>();
            // Only 12 and 13 are drawn in 100 tries, so rarity acts as a weight and rarity 0 is
            // never picked.
            for (int i = 0; i < 100; ++i)
                hits.Add(info.Drop(rand).desc.evt_idx);
            Assert.Equal(new[] { 12, 13 }, hits.OrderBy(h => h));
            // A second call with an empty table returns the cached object, so the cache keys on
            // kidx alone; 7302 has no rows and gives null.
            Assert.Same(info, BattleBoard_EventTile_EventInfo_List.GetEventInfo(7301, new BattleBoardDataTable()));
            Assert.Null(BattleBoard_EventTile_EventInfo_List.GetEventInfo(7302, t));
        }

        [Fact]
        public void ManagedBoardUsesFirstMapAndGroupsDistinctOrdersByMonopoly()
        {
            var t = new BattleBoardDataTable();
            foreach (var b in new[] { 7401, 7402, 7403 })
                t.boardList.Add(new BattleBoardDesc { idx = b });
            // Board 7401 has two maps, and only the first, key 50, is used: five tiles, not the
            // key-51 tile.
            t.map_list.Add(new BattleMapDesc { bbid = 7401, tilelist_key = 50 });
            t.map_list.Add(new BattleMapDesc { bbid = 7401, tilelist_key = 51 });
            t.map_list.Add(new BattleMapDesc { bbid = 7402, tilelist_key = 52 });
            int[,] tiles = { { 50, 1, 2 }, { 50, 2, 0 }, { 50, 3, 4 }, { 50, 4, 2 }, { 50, 4, 2 }, { 51, 9, 2 } };
            for (int i = 0; i < 6; ++i)
                t.tileList.Add(new BattleBoardTile { kidx = tiles[i, 0], order = tiles[i, 1], monop_idx = tiles[i, 2] });
            t.Optimize();

            var info = ManagedBattleBoardInfo.Get(7401, t);
            Assert.Equal(5, info.tilelist.Count);
            // Orders are grouped by monop_idx with monop 0 left out: 2 holds orders 1 and 4 (order
            // 4 appears twice but is kept once), and 4 holds order 3.
            Assert.Equal(new[] { 2, 4 }, info.monop_list.Keys.OrderBy(k => k));
            Assert.Equal(new[] { 1, 4 }, info.monop_list[2]);
            Assert.Equal(new[] { 3 }, info.monop_list[4]);
            // No tiles for the map, no map, no board.
            Assert.Null(ManagedBattleBoardInfo.Get(7402, t));
            Assert.Null(ManagedBattleBoardInfo.Get(7403, t));
            Assert.Null(ManagedBattleBoardInfo.Get(7404, t));
        }
    }
}
