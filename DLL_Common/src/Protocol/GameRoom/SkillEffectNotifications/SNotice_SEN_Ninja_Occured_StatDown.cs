namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공 닌자가 일정 확률로 스텟 다운 발동 상태
    /// </summary>
    public class SNotice_SEN_Ninja_Occured_StatDown : SkillEffectNotification
    {
        public int tileidx;

        public SNotice_SEN_Ninja_Occured_StatDown()
        {
            this.pID = 1000071;
        }
    }
}
