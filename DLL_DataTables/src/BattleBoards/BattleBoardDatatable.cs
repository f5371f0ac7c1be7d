/*
 * Holds battle-board data tables as public lists, then groups their rows into per-key dictionaries
 * so callers can fetch all rows for one key. Add appends another table's rows, and Optimize must
 * run afterwards, because it builds each cache only once. TrySelectMap reads the cache that
 * Optimize built for each board. It uses that board's picker to get a kind, then returns every
 * fortress template row of that kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DLL_DataTables.BattleBoards
{
	public class BattleBoardDataTable {
		public List<BattleBoardDesc> boardList = new List<BattleBoardDesc>();
		public List<BattleMapDesc> map_list = new List<BattleMapDesc>();
		public List<BattleBoardTile> tileList = new List<BattleBoardTile>();
		public List<BuildingCostRule> bdcostList = new List<BuildingCostRule>();
		public List<EventRaiseDesc> event_rc_list = new List<EventRaiseDesc>();
		public List<EventSkillEffectDesc> eventList = new List<EventSkillEffectDesc>();
		public List<BossBuffEffectDesc> bossbuff_list = new List<BossBuffEffectDesc>();
		public List<BossComment> boss_comment = new List<BossComment>();

		protected Dictionary<int, List<BattleBoardTile>> dic_tilelist = new Dictionary<int, List<BattleBoardTile>>();
		protected Dictionary<int, List<BuildingCostRule>> dic_bdcostlist = new Dictionary<int, List<BuildingCostRule>>();
		protected Dictionary<int, List<EventRaiseDesc>> dic_event_rc_list = new Dictionary<int, List<EventRaiseDesc>>();
		protected Dictionary<int, List<EventSkillEffectDesc>> dic_eventList = new Dictionary<int, List<EventSkillEffectDesc>>();
		protected Dictionary<int, List<BossBuffEffectDesc>> dic_bossbuffList = new Dictionary<int, List<BossBuffEffectDesc>>();

		public List<InitFortressDesc> initFortressList = new List<InitFortressDesc>();
		/// <summary>
		/// Keyed by board idx. Each value is a picker built from the InitFortressDesc rows whose
		/// bbid matches that board.
		/// </summary>
		protected Dictionary<int, InitFortressBoardEX> dic_random_map = new Dictionary<int, InitFortressBoardEX>();
		//  보물상자 테스트 맵 리스트
		public List<FortressTemplate> fortress_template = new List<FortressTemplate>();

		public List<RoundAlarmDesc> round_alarm = new List<RoundAlarmDesc>();
		public Dictionary<int, RoundAlarmDesc> dic_round_alarm = new Dictionary<int, RoundAlarmDesc>();

		/// <summary>
		/// Marks that the caches are built, so Optimize returns at once on any later call.
		/// </summary>
		protected bool bOpti = false;

		/// <summary>
		/// Builds all lookups once; bOpti is set only at the end, so an exception midway lets a
		/// later call run again and hit duplicate keys in dic_random_map.
		/// </summary>
		public void Optimize(){			
			if (bOpti)
				return;
			foreach (var node in boardList) {
				// A board idx that appears twice in boardList is indexed once, since both entries
				// would filter the same rows.
				if (!dic_random_map.ContainsKey(node.idx))
				{
					// A board with no matching layout rows still gets a picker, which then always
					// returns kind 1.
					List<InitFortressDesc> data = initFortressList.Where(x => x.bbid == node.idx).ToList();
					dic_random_map.Add(node.idx, new InitFortressBoardEX(data));
				}
			}
			// 캐쉬처리
			for(int i=0;i<tileList.Count;++i){
				var node = tileList [i];
				// On a miss, FirstOrDefault yields a default KeyValuePair whose Value is null, so
				// a null list means this kidx has no group yet. For tiles with kidx 3, 3, 5 the
				// result is {3: [first, second], 5: [third]}, keeping table order.
				var list = dic_tilelist.Where (row => row.Key == node.kidx).FirstOrDefault ().Value;
				if (list == null) {
					list = new List<BattleBoardTile> ();
					dic_tilelist.Add (node.kidx, list);
				}
				list.Add (node);
			}
			for(int i=0;i<bdcostList.Count;++i){
				var node = bdcostList [i];
				// Building cost rules are grouped by gidx, unlike tiles and event raises, which
				// are grouped by kidx.
				var list = dic_bdcostlist.Where (row => row.Key == node.gidx).FirstOrDefault ().Value;
				if (list == null) {
					list = new List<BuildingCostRule> ();
					dic_bdcostlist.Add (node.gidx, list);
				}
				list.Add (node);
			}

			for (int i = 0; i < event_rc_list.Count; ++i) {
				var node = event_rc_list [i];
				var list = dic_event_rc_list.Where (row => row.Key == node.kidx).FirstOrDefault ().Value;
				if (list == null) {
					list = new List<EventRaiseDesc> ();
					dic_event_rc_list.Add (node.kidx, list);
				}
				list.Add (node);
			}
			for (int i = 0; i < eventList.Count; ++i) {
				var node = eventList [i];
				// Skill effects are grouped by evtidx and boss buffs by bidx. Each group uses the
				// same null-means-new pattern.
				var list = dic_eventList.Where (row => row.Key == node.evtidx).FirstOrDefault ().Value;
				if (list == null) {
					list = new List<EventSkillEffectDesc> ();
					dic_eventList.Add (node.evtidx, list);
				}
				list.Add (node);
			}
			for (int i = 0; i < bossbuff_list.Count; ++i) {
				var node = bossbuff_list [i];
				var list = dic_bossbuffList.Where (row => row.Key == node.bidx).FirstOrDefault ().Value;
				if (list == null) {
					list = new List<BossBuffEffectDesc> ();
					dic_bossbuffList.Add (node.bidx, list);
				}
				list.Add (node);
			}
			// For a repeated round only the first alarm is kept.
			foreach (var node in round_alarm) {
				if (!dic_round_alarm.ContainsKey (node.round)) {
					dic_round_alarm.Add (node.round, node);
				}
			}
				
			// The cached lists hold the same row objects as the source lists, so editing a row is
			// seen through both.
			bOpti = true;
		}

		// 수치참조
		public void Add(BattleBoardDataTable right){
			// Only five lists are appended here. Rows added after Optimize has run never reach the
			// dictionaries, so the getters will not return them.
			boardList.AddRange (right.boardList);
			tileList.AddRange (right.tileList);
			bdcostList.AddRange (right.bdcostList);
			event_rc_list.AddRange (right.event_rc_list);
			eventList.AddRange (right.eventList);
		}

		/// <summary>
		/// Lookups return null for an unknown key, never an empty list.
		/// </summary>
		public List<BattleBoardTile> GetTileList(int idx){
			// The cached list itself is returned, not a copy, so a caller that adds or removes
			// rows changes what later calls see.
			return dic_tilelist.Where (row => row.Key == idx).FirstOrDefault ().Value;
		}

		public List<BuildingCostRule> GetBuildingCostRuleList(int gidx){
			return dic_bdcostlist.Where (row => row.Key == gidx).FirstOrDefault ().Value;
		}
		public List<EventRaiseDesc> GetEventRaiseDescList(int gidx){
			return dic_event_rc_list.Where (row => row.Key == gidx).FirstOrDefault ().Value;
		}
		public List<EventSkillEffectDesc> GetEventSkillEffectList(int eidx){
			return dic_eventList.Where (row => row.Key == eidx).FirstOrDefault ().Value;
		}
		public List<BossBuffEffectDesc> GetBossBuffEffectList(int idx){
			return dic_bossbuffList.Where (row => row.Key == idx).FirstOrDefault ().Value;
		}

		/// <summary>
		/// False only for a board not indexed by Optimize; otherwise the chosen kind's template
		/// rows, possibly empty.
		/// </summary>
		public bool TrySelectMap(Random rand, int bbid, out List<FortressTemplate> outmap){
			outmap = null;
			if (dic_random_map.ContainsKey (bbid) == false)
				return false;

			// The Random passed in by the caller is handed to this board's picker, which yields
			// the template kind to use.
			int hit = dic_random_map [bbid].Select (rand);
			// Rows are matched only on kind and returned in fortress_template order. If no row has
			// that kind, the list is empty and the method still returns true.
			outmap = fortress_template.Where (x => x.kind == hit).ToList();

			return true;
		}

		/// <summary>
		/// Tutorial always uses template kind 1.
		/// </summary>
		public bool TrySelectTutoMap(out List<FortressTemplate> outmap){
			// Reads fortress_template directly, so this works even before Optimize has run.
			outmap = fortress_template.Where (x => x.kind == 1).ToList ();
			return true;
		}
	}
}
