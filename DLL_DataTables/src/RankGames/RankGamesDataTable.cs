/*
 * Holds ranked-game rule rows: board grades with bounty bounds, bounty and gold changes per grade
 * and diff for win, lose, draw and giving up, win streak bonus ranges, and grade-up rewards. All
 * four lists stay flat. Optimize builds nothing and only marks itself done, so any lookup, such as
 * the row for a grade and diff pair, has to scan a list.
 */
using System.Collections.Generic;

using DLL_Common.Enums;

namespace DLL_DataTables.RankGames
{
    public class BattleBoardGradeInfo
    {
        public int gradeidx;
        public string g_name;
        public string g_desc;
        public int startBounty;
        public int endBounty;
        public int demoteBounty;
        public int ref_prime_bbid;
        public int svr_end_bounty;
    }

    public class BountyPointChangerInfo
    {
        public int grade;
        public int diff;
        public int win;
        public int lose;
        public int draw;
        public int giveup_lose;
        public int gold_win;
        public int gold_lose;
        public int gold_draw;
        /// <summary>
        /// A long, while the other gold columns in this row are int.
        /// </summary>
        public long limit_gain_gold;
    }
    
    public class RankGame_WinStreak_RewardInfo
    {
        public int win_start;
        public int win_end;
        /// <summary>
        /// bonus_Gold_multiple is a double factor, while bonus_BTPT is a flat int.
        /// </summary>
        public double bonus_Gold_multiple;
        public int bonus_BTPT;
        public string caption;
        public string panel_prefab;
    }

    public class RankGame_BBGradeUP_RewardInfo
    {
        public int gradeidx;
        public RewardType rwd_type;
        public int rwd_v1;
        public int rwd_v2;
    }
    
    public class RankGame_RankRules_DataTable
    {
        public List<BattleBoardGradeInfo> bb_grade_list = new List<BattleBoardGradeInfo>();
        public List<BountyPointChangerInfo> bounty_chg_list = new List<BountyPointChangerInfo>();
        public List<RankGame_WinStreak_RewardInfo> winstreak_reward_list = new List<RankGame_WinStreak_RewardInfo>();
        public List<RankGame_BBGradeUP_RewardInfo> bbup_rewardlist = new List<RankGame_BBGradeUP_RewardInfo>();
        
        protected bool bOpti = false;

        public void Optimize()
        {
            if ( bOpti )
                return;
            bOpti = true;
        }
    }
}
