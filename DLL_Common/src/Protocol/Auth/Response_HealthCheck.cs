namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// 서버에 대한 이상여부 검사응답을 해주는 데이터
    /// </summary>
    public class Response_HealthCheck
    {
        public int rt;              // RESULT CODE
        public string rt_if = "";     // RESULT MESSAGE

        public Response_HealthCheck()
        {
        }
    }
}
