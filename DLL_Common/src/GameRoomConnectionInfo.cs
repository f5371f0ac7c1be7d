/*
 * Pairs a numeric id with a hostinfo string, both public and unset by default.
 */
namespace DLL_Common
{
    public class GameRoomConnectionInfo
    {
        public long id;
        public string hostinfo;
    }
}
