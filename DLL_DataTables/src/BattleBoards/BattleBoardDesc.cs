using System.Xml.Serialization;

namespace DLL_DataTables.BattleBoards
{
	// 보드판
	// - 파싱
	// - 보드판 리스트
	public class BattleBoardDesc
	{
		public int idx;
		public string bname;
		public string bicon;
		public int ref_map_idx;
	}

	/// <summary>
	/// Per-board map settings; found by bbid, and tilelist_key selects the tile rows.
	/// </summary>
	public class BattleMapDesc
	{
		public int idx;
		public int bbid;
		public int tilelist_key;
		public string background_prefab;
		public string boss_tile_prefab;
		public int boss_id;
		public int boss_HP;
		public int boss_medal_win; // 무찌를시 메달 개수
		public int boss_medal_kill; // 처치시 획득 개수
		public int boss_combatdice_no;
		public int max_round;
		public int p1_start;
		public int p2_start;
		public int timer;
		public int roll_timer_restore; // 복원값
		public int battle_timer;
		public int build_timer;
		public int build_timer_restore;
		public int combo_start_stat;
		public int combo_inc_stat;
		public int ranmap_fortcnt;

		// 일단 이거 까보려면 exceldefine에 double이 색여 있었다는 걸 인지해야 함 값 튀는 이슈...
		public int can_skill_cnt; // 프렌드 스킬 사용 가능 횟수
		public int skill_time_round;
	}
}
