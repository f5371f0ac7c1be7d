/*
 * Matches the captain charge notice field for field; the only difference shown is the pID 1000058
 * its constructor assigns.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 함선 충전
    /// </summary>
    public class SNotice_SEN_Charge_CoolTrun_Ship : SkillEffectNotification
    {
        public int cardidx;
        public int amount;
        public int pre_v;
        public int post_v;

        public SNotice_SEN_Charge_CoolTrun_Ship()
        {
            this.pID = 1000058;
        }
    }
}
