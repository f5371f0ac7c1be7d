namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공 닌자가 함정이 진화되어 폭발하면서 제거한 상태
    /// </summary>
    public class SNotice_SEN_Ninja_Occured_RemoveTrap : SkillEffectNotification
    {
        /// <summary>
        /// Board tile where the trap was removed.
        /// </summary>
        public int tileidx;         // 제거 위치

        public SNotice_SEN_Ninja_Occured_RemoveTrap()
        {
            this.pID = 1000070;
        }
    }
}
