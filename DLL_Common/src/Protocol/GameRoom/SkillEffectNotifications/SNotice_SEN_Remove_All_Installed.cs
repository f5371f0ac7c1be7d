using System.Collections.Generic;

namespace DLL_Common.Protocol.GameRoom.SkillEffectNotifications
{
    /// <summary>
    /// 모든 건축물 제거
    /// </summary>
    public class SNotice_SEN_Remove_All_Installed : SkillEffectNotification
    {
        /// <summary>
        /// Starts empty rather than null, so a receiver can iterate it even when no structure was
        /// removed.
        /// </summary>
        public List<long> targets = new List<long>();               // 건축물 제거당한 타겟

        public SNotice_SEN_Remove_All_Installed()
        {
            this.pID = 1000059;
        }
    }
}
