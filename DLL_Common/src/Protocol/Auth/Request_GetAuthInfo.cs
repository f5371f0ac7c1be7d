namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// Web Authentication 서버에게 인증 상태에 대한 정보를 요청한다.
    /// </summary>
    public class Request_GetAuthInfo
    {
        /// <summary>
        /// Kept as a string here, while other messages hold uid as a long.
        /// </summary>
        public string uid;
        public Request_GetAuthInfo()
        {
        }
    }
}
