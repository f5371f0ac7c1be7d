/*
 * Builds, caches and samples weighted event lists per kidx: GetEventInfo pairs each raise row with
 * its skill effects from the data table and stores the result in a shared static dictionary under
 * a lock, and Drop picks one entry with chance proportional to its rarity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DLL_DataTables.BattleBoards
{
	public class BattleBoard_EventTile_EventInfo
	{
		public class EventRaiseClassNode
		{
			public EventRaiseDesc desc;
			public List<EventSkillEffectDesc> evtEffectList;
		}

		public List<EventRaiseClassNode> rclist = new List<EventRaiseClassNode>();

		public EventRaiseClassNode Drop(Random rand){
			int total = rclist.Sum (row => row.desc.rarity);
			// Rarities 2 and 3 give total 5, so hit 0–1 returns the first node and 2–4 the second;
			// an empty list or all-zero rarities make Next(0,0) return 0 and the loop returns
			// null.
			int hit = rand.Next (0, total);
			int acc = 0;
			foreach (var node in rclist) {
				if (acc <= hit && acc + node.desc.rarity > hit)
					return node;
				acc += node.desc.rarity;
			}
			return null;
		}
	}

	public class BattleBoard_EventTile_EventInfo_List
	{
		protected static Dictionary<int, BattleBoard_EventTile_EventInfo> list = new Dictionary<int, BattleBoard_EventTile_EventInfo>();

		public static BattleBoard_EventTile_EventInfo GetEventInfo(int kidx, BattleBoardDataTable datatable){
			lock (list) {
				var node = list.Where (row => row.Key == kidx).FirstOrDefault ().Value;
				if (node == null) {
					var rclist = datatable.GetEventRaiseDescList (kidx);
					if (rclist == null)
						return null;
					if (rclist.Count <= 0)
						return null;
					node = new BattleBoard_EventTile_EventInfo ();
					foreach (var desc in rclist) {
						var rcnode = new BattleBoard_EventTile_EventInfo.EventRaiseClassNode ();
						rcnode.desc = desc;
						rcnode.evtEffectList = datatable.GetEventSkillEffectList (desc.evt_idx);
						node.rclist.Add (rcnode);
					}
					list.Add (kidx, node);
				}
				return node;
			}
		}
	}
}
