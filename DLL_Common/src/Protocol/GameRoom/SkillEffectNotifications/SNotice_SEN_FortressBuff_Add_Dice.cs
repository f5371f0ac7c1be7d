/*
 * Skill-effect notification identified by pID 1000050, set at construction, with one extra int
 * field named remain.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 성에 주사위 부여
    /// </summary>
    public class SNotice_SEN_FortressBuff_Add_Dice : SkillEffectNotification
    {
        public int remain;

        public SNotice_SEN_FortressBuff_Add_Dice()
        {
            this.pID = 1000050;
        }
    }
}
