namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// Web Authentication 서버로 부터 전송 받는 인증 상태 정보
    /// </summary>
    public class Response_GetAuthInfo
    {
        /// <summary>
        /// The codes for status and auth_type are not defined in this library.
        /// </summary>
        public int status;                  // 상태값
        public long server_time;            // 서버 시각
        public int auth_type;               // 인증 종류

        public Response_GetAuthInfo()
        {
        }
    }
}
