namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 장외간첩 스킬 발동으로 함정 소유자 변경
    /// </summary>
    public class SNotice_SEN_Trap_Steal : SkillEffectNotification
    {
        /// <summary>
        /// Account ids of the trap's owner before and after the steal, so a receiver can update
        /// both sides.
        /// </summary>
        public long pre_owner;
        public long steal_owner;

        public SNotice_SEN_Trap_Steal()
        {
            this.pID = 1000056;
        }
    }
}
