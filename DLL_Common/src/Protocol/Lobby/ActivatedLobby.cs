/*
 * Request and response pair for activating the lobby. The request carries a language name that
 * defaults to "English", and the response adds no fields.
 */
namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// LobbyConnectRequest
    /// </summary>
    public class Request_ActivatedLobby : ClientRequestHeader
    {
        public string lang = "English";
    }

    /// <summary>
    /// LobbyConnectResponse
    /// </summary>
    public class Response_ActivatedLobby : ResponseHeader
    {
    }
}
