using DLL_Common.Enums;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// A failed request: which request, its error code and message.
    /// </summary>
    public class CommonErrorResponse
    {
        public long reqn;
        public ErrorCode rt;
        public string emsg;
    }
}
