/*
 * Holds one round number with its message text.
 */
namespace DLL_DataTables.BattleBoards
{
	public class RoundAlarmDesc
	{
		public int round; // 해당 라운드
		public string msg;
	}
}
