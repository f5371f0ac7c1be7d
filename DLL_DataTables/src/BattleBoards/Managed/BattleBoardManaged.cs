using System;
using System.Collections.Generic;
using System.Linq;
using DLL_Common.Enums;

namespace DLL_DataTables.BattleBoards.Managed
{
	public class ManagedBattleBoardTileInfo{
		public BattleBoardTile desc;
		public List<BuildingCostRule> bdcostrulelist;
	}

	public class ManagedBattleBoardInfo
	{
		public BattleBoardDesc bbd;
		public BattleMapDesc map;
		public List<BattleBoardTile> tilelist;
		/// <summary>
		/// monop_idx to its distinct tile order values, in tile list order.
		/// </summary>
		public Dictionary<int, List<int>> monop_list = new Dictionary<int, List<int>> ();

		/// <summary>
		/// Static cache shared by all tables; the first datatable given per bbid wins.
		/// </summary>
		protected static Dictionary<int, ManagedBattleBoardInfo> list = new Dictionary<int, ManagedBattleBoardInfo>();

        /// <summary>
        /// Get 메소드는 보드 리스트에서 하나씩 찾아 일치하면 반환하도록 되어있으나 
        /// 규모가 커질 경우 리스트를 딕셔너리로 타입을 바꾸고 dic.FirstOrDefult로 찾거나
        /// 딕셔너리를 두 개 생성하여, 하나는 이름, 하나는 index로 찾도록 만든다.
        /// </summary>
        /// <param name="bbid"> Board id </param>
        /// <param name="datatable"> 데이터테이블 </param>
        /// <returns></returns>
		public static ManagedBattleBoardInfo Get(int bbid, BattleBoardDataTable datatable){
			lock (list) {
				var node = list.Where (row => row.Key == bbid).FirstOrDefault ().Value;
				if (node == null) {
					var bbd = datatable.boardList.FirstOrDefault (row => row.idx == bbid);
					if (bbd == null)
						return null;
					// Only the first map row for the board is used.
					var map = datatable.map_list.FirstOrDefault (x => x.bbid == bbid);
					if (map == null)
						return null;
					var tilelist = datatable.GetTileList (map.tilelist_key);
					if (tilelist == null)
						return null;
					node = new ManagedBattleBoardInfo ();
					node.bbd = bbd;
					node.map = map;
					node.tilelist = tilelist;

					// 자신이 속한 순서배열을 보드판에서 분류
					// MonopolyOrder 순서배열은 이렇게 분류 하지 않아도 데이터테이블에 순서대로 파싱된것을 믿고
					// 문게 생겼을때 오더값을 부여한 기획자들의 문제
					foreach (var tile in node.tilelist) {
						// Tiles with monop_idx 0 or below belong to no group.
						if (tile.monop_idx <= 0)
							continue;
						var listnode = node.monop_list.Where (row => row.Key == tile.monop_idx).FirstOrDefault ().Value;
						if (listnode == null) {
							listnode = new List<int> ();
							node.monop_list.Add (tile.monop_idx, listnode);
						}
						// A repeated order within a group is added once.
						if (!listnode.Contains (tile.order))
							listnode.Add (tile.order);
					}

					list.Add (bbid, node);
				}
				return node;
			}
		}
	}
}
