namespace DLL_Common.Protocol
{
    /// <summary>
    /// Base of every request the client sends to the lobby.
    /// </summary>
    public class ClientRequestHeader
    {
    }
}
