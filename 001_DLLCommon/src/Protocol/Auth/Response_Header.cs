namespace DLL_Common.Protocol.Auth
{
    public class Response_Header
    {
        public int rt;              // RESULT CODE
        public string rt_if;        // RESULT MESSAGE
        /// <summary>
        /// Starts as an empty object, so a receiver can read it without a null check.
        /// </summary>
        public MaintainDesc mtIf = new MaintainDesc();

        public Response_Header()
        {
        }
    }
}
