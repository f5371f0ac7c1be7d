using System.Collections.Generic;

namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 손오공 그림자 특성 주사위의 눈을 더하기
    /// </summary>
    public class SNotice_SEN_Ninja_Move : SkillEffectNotification
    {
        public int tileidx;
        /// <summary>
        /// Nested list, one inner list per sub-notice group; starts empty, never null.
        /// </summary>
        public List<List<SubNotificationDesc>> notilist = new List<List<SubNotificationDesc>>();        // 닌자가 이동한 주사위 적용값

        public SNotice_SEN_Ninja_Move()
        {
            this.pID = 1000069;
        }
    }
}
