namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 관우가 주사위 눈수만큼 이동한 후 가장 가까운 적에게 이동
    /// </summary>
    public class SNotice_SEN_GuanYu_MoveToEnemy : SkillEffectNotification
    {
        /// <summary>
        /// who is the moved player, carried from fromtile to totile.
        /// </summary>
        public long who;
        public int fromtile;
        public int totile;

        public SNotice_SEN_GuanYu_MoveToEnemy()
        {
            this.pID = 1000077;
        }
    }
}
