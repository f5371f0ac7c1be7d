namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 이동 주사위의 방향을 역으로 이동 스킬 발동
    /// </summary>
    public class SNotice_SEN_Debuff_Reversed_MoveDice : SkillEffectNotification
    {
        public int remain;

        public SNotice_SEN_Debuff_Reversed_MoveDice()
        {
            this.pID = 1000055;
        }
    }
}
