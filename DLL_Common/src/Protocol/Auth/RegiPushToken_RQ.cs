namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// 푸시 토큰을 서버에 전달
    /// </summary>
    public class RegiPushToken_RQ
    {
        public long uid;
        public string pushToken;         // 푸시 토큰
        /// <summary>
        /// Per its comment, a change of market makes the server update the stored token.
        /// </summary>
        public int mkt;                   // 마켓이 다를경우 토큰을 업데이트 해준다.
        public string lang;
        public RegiPushToken_RQ()
        {
        }
    }
}
