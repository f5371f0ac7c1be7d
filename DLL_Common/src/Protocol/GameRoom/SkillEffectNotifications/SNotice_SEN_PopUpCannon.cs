namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 요새 대포 발사: the fortress on fortidx fires at who
    /// </summary>
    public class SNotice_SEN_PopUpCannon : SkillEffectNotification
    {
        public long who;
        public int fortidx;
        public int dmg;

        public SNotice_SEN_PopUpCannon()
        {
            this.pID = 1000080;
        }
    }
}
