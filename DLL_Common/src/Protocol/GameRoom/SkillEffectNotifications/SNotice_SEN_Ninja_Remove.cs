/*
 * Same single tile-index field as the creation notice, told apart only by the pID 1000068 its
 * constructor sets.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공 닌자 제거
    /// </summary>
    public class SNotice_SEN_Ninja_Remove : SkillEffectNotification
    {
        public int tileidx;

        public SNotice_SEN_Ninja_Remove()
        {
            this.pID = 1000068;
        }
    }
}
