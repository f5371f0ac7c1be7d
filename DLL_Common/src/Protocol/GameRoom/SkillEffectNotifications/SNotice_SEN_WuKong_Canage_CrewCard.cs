/*
 * Skill-effect notification with pID 1000074 for a crew-card change: new card index, slot index, a
 * long sidx and level.
 */
namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공이 선원카드 교체
    /// </summary>
    public class SNotice_SEN_WuKong_Canage_CrewCard : SkillEffectNotification
    {
        public int newCardidx;
        public int slotidx;
        public long sidx;
        public int lv;

        public SNotice_SEN_WuKong_Canage_CrewCard()
        {
            this.pID = 1000074;
        }
    }
}
