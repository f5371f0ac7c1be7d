namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// 서비스 상태응답해주는 데이터
    /// </summary>
    public class Response_CheckServiceStatus
    {
        /// <summary>
        /// Result code, expected to hold a value of ErrorCode.
        /// </summary>
        public int rt;                  // RESULT CODE
        public string rt_if = "";         // RESULT MESSAGE
        public int mt_remainsec;        // 점긴 남은 시간
        public bool bRedirection;       // Redirection 여부
        public string cdnurlfull = "";            // CDN url
        /// <summary>
        /// Falls back to this file name if the server leaves it unset.
        /// </summary>
        public string filelist_filename = "AssetFileList.json";    // filelist 파일 이름
        public string redirection_auth_url = "";       // Redirection url

        public Response_CheckServiceStatus()
        {
        }
    }
}
