namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 번개 set 스킬 발동 알림
    /// </summary>
    public class SNotice_SEN_SetHP_E_Lightning : SkillEffectNotification
    {
        /// <summary>
        /// Board tile index where the lightning struck.
        /// </summary>
        public int tileidx;         // 번계 떨어진 위치

        /// <summary>
        /// Identified on the wire as 1000052; numbers 1000051 and 1000064 to 1000066 are not used
        /// by any notice in this set.
        /// </summary>
        public SNotice_SEN_SetHP_E_Lightning()
        {
            this.pID = 1000052;
        }
    }
}
