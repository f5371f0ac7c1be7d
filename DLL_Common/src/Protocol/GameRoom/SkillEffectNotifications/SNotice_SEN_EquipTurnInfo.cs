namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 장착형 스킬 턴 정보
    /// </summary>
    public class SNotice_SEN_EquipTurnInfo : SkillEffectNotification
    {
        /// <summary>
        /// Expected to stay within 0..maxturn; nothing here enforces that.
        /// </summary>
        public int curturn;                     // 이 효과가 현재 몇번 턴 카운팅 되는지
        public int maxturn;                     // 이 효과가 최대 몇번 턴 카운팅 되는지

        public SNotice_SEN_EquipTurnInfo()
        {
            this.pID = 1000054;
        }
    }
}
