/*
 * Skill-effect notification whose constructor fixes pID at 1000057; it carries a card index, an
 * amount, and values before and after.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 캡틴 충전
    /// </summary>
    public class SNotice_SEN_Charge_CoolTrun_Captian : SkillEffectNotification
    {
        public int cardidx;
        public int amount;
        public int pre_v;
        public int post_v;

        public SNotice_SEN_Charge_CoolTrun_Captian()
        {
            this.pID = 1000057;
        }
    }
}
