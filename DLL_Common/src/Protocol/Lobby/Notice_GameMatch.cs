/*
 * Match notice carrying rMD and rID, an rCntIf string that defaults to "host:port", and toSs,
 * which defaults to 30.
 */
namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Notify_GameMatch
    /// </summary>
    public class Notice_GameMatch
    {
        public int rMD;
        public long rID;
        public string rCntIf = "host:port";
        public int toSs = 30;
    }
}
