/*
 * Skill-effect notification whose constructor sets pID 1000067; its only field of its own is a
 * tile index.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공 닌자 생성
    /// </summary>
    public class SNotice_SEN_Ninja_Create : SkillEffectNotification
    {
        public int tileidx;

        public SNotice_SEN_Ninja_Create()
        {
            this.pID = 1000067;
        }
    }
}
