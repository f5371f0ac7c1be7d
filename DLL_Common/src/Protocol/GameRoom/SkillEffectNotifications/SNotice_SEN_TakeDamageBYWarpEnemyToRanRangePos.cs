/*
 * Skill-effect notification with pID 1000063 carrying fortress damage data: an amount, hit points
 * before and after, a fortress index and a long who.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 발키리의힘 effectid: 50001 에 의한 성 데미지
    /// </summary>
    public class SNotice_SEN_TakeDamageBYWarpEnemyToRanRangePos
        : SkillEffectNotification
    {
        public int fort_dmg;
        public int prev_hp;
        public int post_hp;
        public int fortidx;
        public long who;

        public SNotice_SEN_TakeDamageBYWarpEnemyToRanRangePos()
        {
            this.pID = 1000063;
        }
    }
}
