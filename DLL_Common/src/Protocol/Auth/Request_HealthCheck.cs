namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// 서버 이상 체크를 시도하는 패킷
    /// </summary>
    public class Request_HealthCheck
    {

        /// <summary>
        /// Carries no fields; sending it at all is the whole check.
        /// </summary>
        public Request_HealthCheck()
        {
        }
    }
}
