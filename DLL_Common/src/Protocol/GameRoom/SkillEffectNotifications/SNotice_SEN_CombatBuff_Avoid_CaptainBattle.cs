/*
 * Has no fields of its own; only the pID 1000061 that its constructor writes into the inherited
 * field identifies it.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 캡틴전 회피 스킬
    /// </summary>
    public class SNotice_SEN_CombatBuff_Avoid_CaptainBattle : SkillEffectNotification
    {
        public SNotice_SEN_CombatBuff_Avoid_CaptainBattle()
        {
            this.pID = 1000061;
        }
    }
}
