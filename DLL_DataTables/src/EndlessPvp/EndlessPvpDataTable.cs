/*
 * Holds endless PvP table rows as plain public row classes, collected into three lists on
 * EndlessPvp_DataTable that callers fill and read directly. Optimize builds no index. It only sets
 * bOpti, so any later call returns at once. Valid throws when bValid is true and otherwise does
 * nothing.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Enums;

namespace DLL_DataTables.EndlessPvp
{
    public class CPChangeDesc
    {
        public int grade;
        public int win;
        public int draw;
        public int lose;
        public int gold_win;
        public int gold_lose;
        public int gold_draw;
        public int giveup_lose;
    }

    public class EndlessPvpReward
    {
        public int idx;
        public int min_win;
        public int max_win;
        public RewardType reward_t;
        public int reward_v1;
        public int reward_v2;
        public int reward_v3;
    }

    public class EndlessPvpRankReward
    {
        public int rank;
        public RewardType reward_t;
        public int reward_v1;
        public int reward_v2;
        public int reward_v3;
    }

    /// <summary>
    /// Endless PvP rewards, rank rewards and point changes, kept as plain lists.
    /// </summary>
    public class EndlessPvp_DataTable
    {
        public List<EndlessPvpRankReward> rank_reward_list = new List<EndlessPvpRankReward>();
        public List<EndlessPvpReward> reward_list = new List<EndlessPvpReward>();
        public List<CPChangeDesc> endless_chg_list = new List<CPChangeDesc>();
        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize()
        {
            if (bOpti)
                return;

            bOpti = true;
        }

        public void Valid()
        {
            // bValid starts false and Optimize never changes it, so calling Optimize before or
            // after Valid makes no difference here.
            if (bValid)
                throw new Exception("EndlessPvp_DataTable Valid");
        }
    }

}
