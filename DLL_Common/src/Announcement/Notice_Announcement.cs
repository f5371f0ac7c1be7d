using System.Collections.Generic;

namespace DLL_Common.Announcement
{
    /// <summary>
    /// 공지사항 공지 하나에 해당하는 노드
    /// </summary>
    public class AnnounceNode
    {
        public string lang;
        public string msg;                     // 메시지
    }

    public class Notice_Announcement
    {
        public string msg;                     // 메시지
        /// <summary>
        /// Starts empty, never null.
        /// </summary>
        public List<string> values = new List<string>();    // 매칭 모드 (ex.요트 단판)
    }
}
