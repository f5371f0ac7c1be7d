/*
 * Nickname change exchange in which the request and the response each carry a nickname string.
 */
namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// RequestNicknameChange
    /// </summary>
    public class Request_Nickname_Change : ClientRequestHeader
    {
        public string nickname;
    }

    /// <summary>
    /// ResponseNicknameChange
    /// </summary>
    public class Response_Nickname_Change : ResponseHeader
    {
        public string nickname;
    }
}
