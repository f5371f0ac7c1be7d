namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// 로그인 결과 응답
    /// </summary>
    public class LogInResponse
    {
        public int rt;                  // RESULT CODE
        public string rt_if;            // RESULT MESSAGE
        /// <summary>
        /// May differ from the type that was requested, since it is the type actually used.
        /// </summary>
        public int CD_Type;             // 실제 처리된 인증 ID에 대한 타입
        public long uId;                  // UID
        public string sKey;                  // 세션 키
        public string lb_cntif;          // LoginBonus Contents
        /// <summary>
        /// Starts as an empty object, so a receiver can read it without a null check.
        /// </summary>
        public MaintainDesc mtIf = new MaintainDesc();       // 점검 정보

    }
}
