/*
 * Holds league grades, grade and rank rewards, a skin shop with prices and term length, and skin
 * option values. Optimize indexes league_grade by grade once and sets bValid when a grade number
 * repeats. Valid then throws, so it reports duplicates only after Optimize has run. The other
 * lists are not indexed.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Enums;
using DLL_Common.Adventure;

namespace DLL_DataTables.League
{
    public class LeagueGrade
    {
        public int grade;
        public int min_btpt;
        public int max_btpt;
        public string icon;
        public int reward;
        public string league_name;
    }

    public class LeagueReward
    {
        public int idx;
        public RewardType reward_t;
        public int reward_v1;
        public int reward_v2;
        public int reward_v3;
    }

    public class CPShopDesc
    {
        public int idx;
        public SkinType skin_type;
        public int applyto_idx;
        public string skin_name;
        public string bundle;
        public string prefab;
        public bool isTerm;
        public int term_hour;
        public RewardType price_t;
        public int price_a;
        public int ref_skinoptidx;
    }

    public class SkinOptDesc
    {
        public int idx;
        public eDiceOpt opt;
        public int value;
    }

    public class LeagueRankReward
    {
        public long rank;
        public RewardType reward_t;
        public int reward_v1;
        public int reward_v2;
        public int reward_v3;
    }

    public class League_DataTable
    {
        public List<LeagueRankReward> rank_reward_list = new List<LeagueRankReward>();
        public List<SkinOptDesc> skin_opts = new List<SkinOptDesc>();
        public List<CPShopDesc> cp_shop = new List<CPShopDesc>();
        public List<LeagueGrade> league_grade = new List<LeagueGrade>();
        public List<LeagueReward> reward_list = new List<LeagueReward>();
        public Dictionary<int, LeagueGrade> dic_league_grade = new Dictionary<int, LeagueGrade>();
        protected bool bOpti = false;
        protected bool bValid = false;

        /// <summary>
        /// The bOpti guard keeps a second call from re-adding grades, which would flag every row as
        /// a duplicate.
        /// </summary>
        public void Optimize()
        {
            if (bOpti)
                return;

            foreach (LeagueGrade d in league_grade)
            {
                // On a repeated grade the first row stays mapped and the later one is only
                // flagged; for example, grades 1, 2, 2 leave two keys and set bValid.
                if (dic_league_grade.ContainsKey(d.grade))
                    bValid = true;
                else
                    dic_league_grade.Add(d.grade, d);
            }

            bOpti = true;
	    }
	
	    public void Valid()
	    {
            if (bValid)
                throw new Exception("League_DataTable Valid");
	    }
    }
}
