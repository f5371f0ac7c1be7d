/*
 * Shared reply header holding rt, rt_if and a MaintainDesc created at construction.
 */
namespace DLL_Common.Protocol
{
    public class ResponseHeader
    {
        public int rt;              // RESULT CODE
        public string rt_if;        // RESULT MESSAGE
        public MaintainDesc mtIf = new MaintainDesc();

        public ResponseHeader()
        {
        }
    }
}
