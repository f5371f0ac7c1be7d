/*
 * Request and response pair that starts a match search. The request sends rMD and deckid, and the
 * response echoes rMD.
 */
namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Request_GameMatch_Find
    /// </summary>
    public class Request_GameMatch_Find : ClientRequestHeader
    {
        public int rMD;
        public int deckid;
    }

    /// <summary>
    /// Response_GameMatch_Find
    /// </summary>
    public class Response_GameMatch_Find : ResponseHeader
    {
        public int rMD;
    }
}
