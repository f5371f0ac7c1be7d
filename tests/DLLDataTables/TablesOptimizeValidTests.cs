/*
 * Runs the same Optimize and Valid checks over six keyed tables. Optimize builds a lookup from key
 * to row, a duplicate key keeps the first row and makes Valid throw, and a second Optimize must
 * not trip the duplicate check. Build wraps each table as its row list, a key lookup, and
 * delegates bound to that table's Optimize and Valid, so the theories run unchanged for all six. A
 * separate test shows keys scoped per board or per list, road map rows grouped by bbid, and the
 * language table passing Valid after Optimize.
 */
using System;
using System.Collections;
using System.Linq;
using DLL_Common.UserAssets;
using DLL_DataTables.Adventure;
using DLL_DataTables.Attendance;
using DLL_DataTables.League;
using DLL_DataTables.RoadMap;
using DLL_DataTables.UserAssets;
using DLL_DataTables.ViewAd;
using Xunit;

namespace Tests.DLLDataTables
{
    public class TablesOptimizeValidTests
    {
        // One table whose rows carry the given keys, with its lookup by key.
        static void Build(string table, int[] keys, out IList rows, out Func<int, object> find, out Action optimize, out Action valid)
        {
            // Any name that matches no case falls to the crew card table, which is how "CrewCard"
            // is served.
            switch (table)
            {
                case "League":
                    var lg = new League_DataTable();
                    foreach (var k in keys) lg.league_grade.Add(new LeagueGrade { grade = k });
                    rows = lg.league_grade; find = k => lg.dic_league_grade[k]; optimize = lg.Optimize; valid = lg.Valid;
                    break;
                case "RoadMap":
                    var rm = new RoadMapDataTable();
                    foreach (var k in keys) rm.roadmap_list.Add(new RoadMapDesc { idx = k, bbid = 1 });
                    rows = rm.roadmap_list; find = k => rm.dic_roadmap[k]; optimize = rm.Optimize; valid = rm.Valid;
                    break;
                case "ViewAd":
                    var va = new ViewAd_DataTable();
                    // ViewAd keys on its enum, so the int keys are cast to ViewAdType both for the
                    // rows and for the lookup.
                    foreach (var k in keys) va.viewAd_list.Add(new ViewAdDesc { viewad_type = (ViewAdType)k });
                    rows = va.viewAd_list; find = k => va.dic_viewAd[(ViewAdType)k]; optimize = va.Optimize; valid = va.Valid;
                    break;
                case "Attendance":
                    var at = new Attendance_DataTable();
                    foreach (var k in keys) at.attendance_list.Add(new AttendanceDesc { board_idx = 1, idx = k });
                    // Attendance rows all sit on board 1, so the lookup goes through that board's
                    // own dictionary.
                    rows = at.attendance_list; find = k => at.dic_board[1][k]; optimize = at.Optimize; valid = at.Valid;
                    break;
                case "Adventure":
                    var ar = new Adventure_DataTable();
                    foreach (var k in keys) ar.DT_AdventureRecord.Add(new AdventureRecord { idx = k });
                    rows = ar.DT_AdventureRecord; find = k => ar.dic_record[k]; optimize = ar.Optimize; valid = ar.Valid;
                    break;
                default:
                    var cc = new CrewCardDataTable();
                    foreach (var k in keys) cc.card_list.Add(new CrewCardDesc { cidx = k });
                    rows = cc.card_list; find = k => cc.dic_card_list[k]; optimize = cc.Optimize; valid = cc.Valid;
                    break;
            }
        }

        // Optimize runs twice: a second run must not re-add rows and flag them as duplicates.
        [Theory]
        [InlineData("League")]
        [InlineData("RoadMap")]
        [InlineData("ViewAd")]
        [InlineData("Attendance")]
        [InlineData("Adventure")]
        [InlineData("CrewCard")]
        public void GoodTableBuildsItsLookupAndPassesValid(string table)
        {
            IList rows; Func<int, object> find; Action optimize, valid;
            Build(table, new[] { 1, 2, 3 }, out rows, out find, out optimize, out valid);
            optimize(); optimize(); valid();
            // rows[1] and rows[2] carry keys 2 and 3, and the lookup must return those same
            // objects.
            Assert.Same(rows[1], find(2));
            Assert.Same(rows[2], find(3));
        }

        [Theory]
        [InlineData("League")]
        [InlineData("RoadMap")]
        [InlineData("ViewAd")]
        [InlineData("Attendance")]
        [InlineData("Adventure")]
        [InlineData("CrewCard")]
        public void DuplicateKeyKeepsFirstRowAndMakesValidThrow(string table)
        {
            IList rows; Func<int, object> find; Action optimize, valid;
            // Keys 1, 2, 1 put a duplicate in the third row.
            Build(table, new[] { 1, 2, 1 }, out rows, out find, out optimize, out valid);
            optimize();
            // The lookup holds the first row with key 1.
            Assert.Same(rows[0], find(1));
            Assert.Throws<Exception>(valid);
        }

        [Fact]
        public void KeysAreScopedToTheirBoardOrListAndRoadMapGroupsByBoard()
        {
            var at = new Attendance_DataTable();
            at.attendance_list.Add(new AttendanceDesc { board_idx = 1, idx = 1 });
            // The same idx on boards 1 and 2 is not a duplicate.
            at.attendance_list.Add(new AttendanceDesc { board_idx = 2, idx = 1 });
            at.Optimize(); at.Valid();
            Assert.Same(at.attendance_list[1], at.dic_board[2][1]);
            var ad = new Adventure_DataTable();
            ad.DT_AdventureRecord.Add(new AdventureRecord { idx = 1 });
            // The record and daily lists each hold idx 1 without clashing.
            ad.DT_AdventureDaily.Add(new AdventureDaily { idx = 1 });
            ad.Optimize(); ad.Valid();
            var rm = new RoadMapDataTable();
            // Each number splits into idx (tens) and bbid (units): 31 is idx 3 on board 1, 12 is
            // idx 1 on board 2, and 21 is idx 2 on board 1.
            foreach (var ib in new[] { 31, 12, 21 })
                rm.roadmap_list.Add(new RoadMapDesc { idx = ib / 10, bbid = ib % 10 });
            // Running Optimize twice must leave board 1 with rows 3 and 2 in row order, not four
            // rows.
            rm.Optimize(); rm.Optimize();
            Assert.Equal(new[] { 3, 2 }, rm.dic_roadmap_list[1].Select(r => r.idx));
            Assert.Single(rm.dic_roadmap_list[2]);
        }

        // As a load runs it: Optimize, then Valid, which must not refuse good rows.
        [Fact]
        public void LanguageTablePassesValidAfterOptimize()
        {
            var lt = new DLL_DataTables.Language.Language_DataTable();
            // A language name in non-ASCII text must pass Valid.
            lt.language.Add(new DLL_DataTables.Language.LanguageConsts { languagename = "한국어" });
            lt.Optimize();
            lt.Valid();
        }
    }
}
