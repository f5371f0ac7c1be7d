namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공이 예언하기 스킬 발동
    /// </summary>
    public class SNotice_SEN_WuKong_Direction : SkillEffectNotification
    {
        public SNotice_SEN_WuKong_Direction()
        {
            // pIDs in this set are not in order of declaration, so look up existing values before
            // picking a new one.
            this.pID = 1000072;
        }
    }
}
