/*
 * Holds ship card descriptors, per-card level-stat rows and level-up captions, plus a separate
 * ship skill-effect table. Both Optimize methods only set bOpti on the first call and build no
 * dictionary, so card rows are reachable only through the lists.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using DLL_DataTables._CommonClasses;

namespace DLL_DataTables.UserAssets
{
	[System.Serializable]
    public class ShipCardDesc 
    {
        public int cidx;
        public string c_name;
        public string c_desc;
        public int grade;
        public string icon;
        public int gold;
        public int bb_id;
        public string c_skill_name;
        public string c_skill_type;
        public string get_card_anim_name;
        public int bot_pool;
        public string bot_conditon;
        public int extra_count;
        public string str_template_type;
    }

	/// <summary>
	/// Each level row carries cidx and lv. Unlike the captain and crew stat rows, it names its
	/// level field lv and adds cap_gold, cap_cost and start_charge.
	/// </summary>
	[System.Serializable]
    public class ShipCardLevelStatDesc
    {
        public int cidx;
        public int lv;
        public int u_cnt;
        public int u_gold;
        public int cap_gold;
        public int cap_cost;
        public int as_id;
        public int as_chargup;
        public int start_charge;
        public int ingame_gold;
    }

    [System.Serializable]
    public class ShipCardDataTable 
	{
		public List<ShipCardDesc> card_list = new List<ShipCardDesc>();
		public List<ShipCardLevelStatDesc> card_lvlist = new List<ShipCardLevelStatDesc>();
		public List<CardLevelupCaptionDesc> levelupcaption = new List<CardLevelupCaptionDesc>();

		protected bool bOpti = false;
		public void Optimize()
		{
			if(bOpti) return;

			bOpti = true;
		}
	}

    [System.Serializable]
    public class ShipCardSkillDataTable 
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
