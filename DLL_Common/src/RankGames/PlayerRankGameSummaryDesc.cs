/*
 * Two plain summaries: a player's ladder record (uid, nick, bbid, rank, btpt and btpt_chg), and a
 * league btpt with its grade.
 */
namespace DLL_Common.RankGames
{
    public class PlayerRankGameSummaryDesc
    {
        public long uid;
        public string nick;
        public int bbid;
        public int ladderrank;
        public int btpt;
        public int btpt_chg;
        public int srt_cur;
    }

    public class LeagueSummaryDesc
    {
        public int lg_btpt;
        public int lg_grade;
    }
}
