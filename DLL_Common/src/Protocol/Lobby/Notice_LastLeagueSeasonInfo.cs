/*
 * Notice carrying season_cnt, ranking, lg_btpt, lg_grade and cur_btpt, all zero by default.
 */
using DLL_Common.Attendance;

namespace DLL_Common.Protocol.Lobby
{
    public class Notice_LastLeagueSeasonInfo
    {
        public long season_cnt = 0;
        public long ranking = 0;
        public int lg_btpt = 0;
        public int lg_grade = 0;
        public int cur_btpt = 0;
    }
}
