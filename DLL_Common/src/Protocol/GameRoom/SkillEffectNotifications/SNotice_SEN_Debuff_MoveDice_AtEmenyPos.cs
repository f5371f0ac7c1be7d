namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 적의 위치로 이동 스킬(적이 같은 타일에 있음)
    /// </summary>
    public class SNotice_SEN_Debuff_MoveDice_AtEmenyPos : SkillEffectNotification
    {
        /// <summary>
        /// Per its comment, reports whether the move left the captain in a battle.
        /// </summary>
        public bool isHit;      // 전투 중인가?

        public SNotice_SEN_Debuff_MoveDice_AtEmenyPos()
        {
            this.pID = 1000060;
        }
    }
}
