/*
 * Holds crew card descriptors, level stats, level-up captions and card-change rows, plus a
 * separate crew skill-effect table. Optimize indexes card_list by cidx into dic_card_list once. A
 * repeated cidx keeps the first row and sets bValid, and Valid then throws. The skill table's
 * Optimize only sets bOpti.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using DLL_DataTables._CommonClasses;

namespace DLL_DataTables.UserAssets
{
	[System.Serializable]
    public class CrewCardDesc 
    {
        public int cidx;
        public string c_name;
        public string c_desc;
        public int grade;
        public string icon;
        public string portrait;
        public int gold;
        public int bb_id;
        public string c_skill_name;
        public string c_skill_type;
        public string get_card_anim_name;
        public int bot_pool;
        public string bot_conditon;
        public string str_template_type;
        public int extra_count;
        public int bot_before_use;
        public int bot_after_use;
        public string bundle;
    }

    [System.Serializable]
    public class CrewCardLevelStatDesc
    {
        public int cidx;
        public int clv;
        public int maxhp;
        public int u_cnt;
        public int u_gold;
        public int as_id;
        public int ingame_gold;
    }

    /// <summary>
    /// Pairs a card index and rarity with another card index. Nothing in this file reads these
    /// rows.
    /// </summary>
    [System.Serializable]
    public class CrewCardChangeDesc
    {
        public int cardidx;
        public int rarity;
        public int change_cardidx;
    }

    [System.Serializable]
    public class CrewCardDataTable 
	{
		public List<CrewCardDesc> card_list = new List<CrewCardDesc>();
		public List<CrewCardLevelStatDesc> card_lvlist = new List<CrewCardLevelStatDesc>();
		public List<CardLevelupCaptionDesc> levelupcaption = new List<CardLevelupCaptionDesc>();
		public List<CrewCardChangeDesc> change_card_list = new List<CrewCardChangeDesc>();

		/// <summary>
		/// Empty until Optimize runs. Afterwards it holds each distinct cidx once, pointing at the
		/// first row in card_list that has it.
		/// </summary>
		public Dictionary<int, global::DLL_DataTables.UserAssets.CrewCardDesc> dic_card_list = new Dictionary<int, global::DLL_DataTables.UserAssets.CrewCardDesc>();

		protected bool bOpti = false;
		protected bool bValid = false;
		/// <summary>
		/// bOpti is set only after the loop. Once a run completes, it stops later calls from
		/// re-adding rows, which would flag every cidx as a duplicate.
		/// </summary>
		public void Optimize()
		{
			if(bOpti) return;

            foreach (CrewCardDesc node in card_list)
            {
                if (dic_card_list.ContainsKey(node.cidx))
                    bValid = true;
                else
                    dic_card_list.Add(node.cidx, node);
            }

			bOpti = true;
		}

		/// <summary>
		/// Call this after Optimize. Before that, bValid is still false and Valid passes whatever
		/// the data holds.
		/// </summary>
		public void Valid()
		{
			if (bValid)
				throw new Exception("CrewCardDataTable Valid");
		}
	}

    [System.Serializable]
    public class CrewCardSkillDataTable 
	{
		public List<CardSkillEffectDesc> skilleffectlist = new List<CardSkillEffectDesc>();

		protected bool bOpti = false;
		public void Optimize()
		{
			if(bOpti) return;
			
			bOpti = true;
		}
	}
}
