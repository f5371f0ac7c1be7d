namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Request_GameMatch_CancelFind
    /// </summary>
    public class Request_GameMatch_CancelFind : ClientRequestHeader
    {
    }

    /// <summary>
    /// Response_GameMatch_CancelFind
    /// </summary>
    public class Response_GameMatch_CancelFind : ResponseHeader
    {
    }
}
