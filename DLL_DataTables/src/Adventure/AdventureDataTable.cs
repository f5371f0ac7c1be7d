/*
 * Holds adventure rows in lists and, through Optimize, indexes record and daily rows by idx.
 * AdventureRecord, AdventureEvent and AdventureDaily share the AdventureCommon columns; event rows
 * add event_type and end_time_min, and daily rows add dailyType and slot. Optimize runs once per
 * instance and sets bValid when it meets a repeated idx, and Valid then throws. Optimize therefore
 * has to run before Valid for duplicates to be reported. Reward rows stay a plain list with no
 * index.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Adventure;
using DLL_Common.Enums;

namespace DLL_DataTables.Adventure
{
    public class AdventureCommon
    {
        public int idx;
        public AdventureGroup adventureGroup;
        public string descTitle;
        public string descSub;
        public AdventureType adventureType;
        public int adventure_base;
        public int adventure_next;
        public int value;
        public int times;
        public int reward_idx;
        public bool bNotice;
    }

    public class AdventureRecord : AdventureCommon
    {
    }

    public class AdventureEvent : AdventureCommon
    {
        public AdventureEventType event_type;
        public int end_time_min;
    }

    public class AdventureDaily : AdventureCommon
    {
        public AdventureDailyType dailyType;
        public int slot;
    }

    public class AdventureReward
    {
        public int idx;
        public RewardType type;
        public int v1;
        public int v2;
        public int v3;
    }

    public class Adventure_DataTable
    {
        public List<AdventureRecord> DT_AdventureRecord = new List<AdventureRecord>();
        public List<AdventureDaily> DT_AdventureDaily = new List<AdventureDaily>();
        public List<AdventureReward> DT_AdventureReward = new List<AdventureReward>();

        public Dictionary<int, AdventureRecord> dic_record = new Dictionary<int, AdventureRecord>();
        public Dictionary<int, AdventureDaily> dic_daily = new Dictionary<int, AdventureDaily>();
        
        protected bool bOpti = false;
        protected bool bValid = false;

        /// <summary>
        /// The bOpti guard stops a second call from re-adding keys, which would make every row look
        /// like a duplicate.
        /// </summary>
        public void Optimize()
        {
            if (bOpti)
                return;
            
            foreach (AdventureRecord d in DT_AdventureRecord)
            {
                // The first row with a given idx stays in the dictionary; later rows with that idx
                // are only flagged.
                if (dic_record.ContainsKey(d.idx))
                    bValid = true;
                else
                    dic_record.Add(d.idx, d);
            }
            foreach (AdventureDaily d in DT_AdventureDaily)
            {
                if (dic_daily.ContainsKey(d.idx))
                    bValid = true;
                else
                    dic_daily.Add(d.idx, d);
            }

            bOpti = true;
	    }
	
	    public void Valid()
	    {
            if ( bValid )
                throw new Exception("Adventure_DataTable duplicate idx");
	    }
    }
}
