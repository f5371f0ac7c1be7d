/*
 * Keep-alive request and response that add no fields to their headers.
 */
namespace DLL_Common.Protocol.Lobby
{
    public class Request_KeepAlive : ClientRequestHeader
    {
    }

    public class Response_KeepAlive : ResponseHeader
    {
    }
}
