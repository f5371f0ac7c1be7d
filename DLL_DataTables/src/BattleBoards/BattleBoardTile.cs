/*
 * Plain data rows for board tiles and building cost rules, with a ContextType tagging each cost
 * row.
 */
using DLL_Common.Enums;

namespace DLL_DataTables.BattleBoards
{
	public class BattleBoardTile
	{
		public int kidx;
		public int order;
		public BattleBoardTileTileType type;
		public int monop_idx;
		public BattleBoardTileFortBuildType fortbuildtype;
		public int evt_idx;
		public int bdcost_refid;
		public string tilePrefabname;
	}

	public class BuildingCostRule
	{
		public int gidx;
		public int lv;
		public ContextType type;
		public int costvalue;

		/// <summary>
		/// Each member has an explicit number, so reordering members keeps stored values stable.
		/// </summary>
		public enum ContextType
		{
			None = 0,
			build = 1,
			toll = 2,
			tax = 3,
			defeat = 4,
			acc_tax_turn = 5,
			acc_tax_max = 6,
			prstat = 7,
			hlstat = 8,
		}
	}
}
