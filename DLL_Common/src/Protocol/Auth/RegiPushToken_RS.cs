/*
 * Reply with an int result code and its message; the constructor sets neither.
 */
namespace DLL_Common.Protocol.Auth
{
    public class RegiPushToken_RS
    {
        public int rt;              // RESULT CODE
        public string rt_if;        // RESULT MESSAGE

        public RegiPushToken_RS()
        {

        }
    }
}
