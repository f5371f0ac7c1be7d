namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 강제 전투 스킬 발동 알림
    /// </summary>
    public class SNotice_SEN_ForcedBattle : SkillEffectNotification
    {
        public SNotice_SEN_ForcedBattle()
        {
            // Carries no fields of its own; the pID alone tells the receiver which effect fired.
            this.pID = 1000053;
        }
    }
}
