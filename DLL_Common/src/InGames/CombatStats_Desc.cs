namespace DLL_Common.InGames
{
    /// <summary>
    /// 전투를 유리하게 하는 스테이터스 스텟
    /// </summary>
    public class CombatStats_Desc
    {
        /// <summary>
        /// Bundle of combat modifiers; reversedMoveDice is named as a probability, while most
        /// others read as flags or amounts.
        /// </summary>
        public int ST;                      // 선공
        public int ST_Same_Num;             // 선공 일 경우 동점일때 어드밴티지 점수
        public int ST_Nodecide_WinAtk;      // 비선공일때 어드밴트지 점수
        public int Seal_FC;                 // 봉인
        public int imDMG;                   // 데미지를 받지 않음
        public int reduceDMG;               // 감소될 데미지 량
        public int takeMoreDMG;             // 추가로 더 입는 데미지 량
        public int imEquipSkill;            // 장착형 스킬 효과 미발동
        public int arrivedDemolish;         // 도착시 파괴 발동
        public int reversedMoveDice;        // 이동 주사위 역방향 이동 확률
        public int moveDiceAtEmenyPos;      // 스킬로 캡틴이 이동한 곳에 적이 있을 경우
        public int avoidCaptainBattle;      // 캡틴전 자동으로 패배하는지

        public CombatStats_Desc()
        {
        }
    }
}
