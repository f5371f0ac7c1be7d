/*
 * Holds matchmaking settings keyed by bbid: search windows per try, bot conditions, bot result
 * values and flag ranges. Optimize groups the search rows by bbid once; all the other lists stay
 * flat.
 */
using System.Collections.Generic;
using System.Linq;

namespace DLL_DataTables.Matching
{
    public class MM_SearchUser
    {
        public int bbid;
        public int match_idx;
        public int subidx;
        public int mmTry;
        public int min_search_btpt;
        public int max_search_btpt;
    }

    public class MM_Bot_GameResult
    {
        public int bbid;
        public string varname;
        public float value;
    }

    public class MM_Flag
    {
        public int bbid;
        public string flag; // auto_repair, pool_base, edge
        public long v_min;
        public long v_max;
        public int user;
        public float bot;
    }

    public class MM_Bot_Condition
    {
        public int bbid;
        public int under_join_btpt;
        public int win_streak;
    }

    public class MatchMaking_DataTable
    {
        public List<MM_Bot_Condition> match_bot_condition = new List<MM_Bot_Condition>();
        public List<MM_SearchUser> match_SearchUser = new List<MM_SearchUser>();
        /// <summary>
        /// Null until Optimize runs; each value holds that bbid's rows in their list order, since
        /// GroupBy keeps source order.
        /// </summary>
        public Dictionary<int, List<MM_SearchUser>> dic_match_SearchUser;
        
        public List<MM_Bot_GameResult> match_bot_gameresult = new List<MM_Bot_GameResult>();
        public List<MM_Flag> match_flags = new List<MM_Flag>();
        
        protected bool bOpti = false;

        public void Optimize()
        {
            if (bOpti)
                return;

            // A bbid with no search rows has no key, so lookups need ContainsKey or TryGetValue,
            // because the indexer throws KeyNotFoundException.
            dic_match_SearchUser = match_SearchUser.GroupBy(row => row.bbid).ToDictionary(row => row.Key, row => row.ToList());
            bOpti = true;
        }
    }
}
