namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 적을 주어진 랜덤설정의 범위내로 워프
    /// </summary>
    public class SNotice_SEN_WarpEnemyToRanRangePos : SkillEffectNotification
    {
        /// <summary>
        /// who is the moved player; fromtile and totile let a receiver animate the warp.
        /// </summary>
        public long who;                    // 옴기는 대상
        public int fromtile;
        public int totile;
        /// <summary>
        /// Per its comment, this flag tells teleport from freeze apart, so one pID serves both
        /// outcomes.
        /// </summary>
        public bool bKick;              // 텔레포트인지 냉동인지 구분하는 필드

        public SNotice_SEN_WarpEnemyToRanRangePos()
        {
            this.pID = 1000062;
        }
    }
}
