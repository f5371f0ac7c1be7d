namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// 로그인 정보
    /// </summary>
    public class LogInRequest
    {
        /// <summary>
        /// CD_Type selects which Credential class CD_Data is decoded into; the values follow
        /// CDType.
        /// </summary>
        public int CD_Type;                             // 인증 ID에 대한 타입
        public string CD_Data;                      // 인증 ID데이터
        public string os;                     // 단말 OS
        public string os_v;                       // 단말 os 버전
        public int mkt;                         // 단말 마켙 ID
        public string d_uid;                        // 단말일련번호        
        public string d_pf;                         // 단말 제조사ID
        public string d_to;                         // 단말 토큰 값
        public string d_m;                          // 단말 모델명
        public string d_bn;                         // 단말 빌드번호
        public string m_pn;                         // 마켓 패키지명
        public string m_sp;                         // 마켓 서명정보(G : PublicKey / I : BundleID)
        /// <summary>
        /// Kept for compatibility; ai_ver now carries the app version.
        /// </summary>
        public string cont;                         // 컨텐츠 버전 - deprecated : ai_ver로 변경됨
        public string lang;                         // 언어셋
        public string rpi_token;                    // 원격 푸시를 받기 위해 단말일때 발행됨                        
        public string ai_ver;                       // 앱 버전

        public LogInRequest()
        {

        }
    }

}
