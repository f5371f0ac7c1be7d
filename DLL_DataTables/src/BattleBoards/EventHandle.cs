// xml 직렬화관련
using System.Xml.Serialization;

namespace DLL_DataTables.BattleBoards
{
	public class EventRaiseDesc
	{
		public int kidx; // 이벤트 리스트키
		public int rarity; // 희귀도
		public int evt_idx; // 이벤트 인덱스
	}

	/// <summary>
	/// Effect rows grouped by evtidx to drive an event.
	/// </summary>
	public class EventSkillEffectDesc : _CommonClasses.SkillEffectDesc
	{
		public int evtidx; // 이벤트 인덱스
	}

	// 보스 버프
	// 보스도 이벤트 함수를 이용해서 작동해야 하기 때문에 긁어온다.
	public class BossBuffEffectDesc : _CommonClasses.SkillEffectDesc
	{
		public int bidx;
	}

	// 보스 코멘트
	public class BossComment
	{
		public int id;
		public int battleboard_id;
		public int round;
		public string boss_comment;
	}
}
