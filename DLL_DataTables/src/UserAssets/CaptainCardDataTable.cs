/*
 * Holds captain card data in three lists: one descriptor row per card, level-stat rows, and
 * level-up captions of the shape shared by the other card tables. A second table holds captain
 * skill-effect rows, each a SkillEffectDesc extended with an id, icons and description strings.
 * Both tables' Optimize methods only set bOpti and build no index, so rows are reachable only
 * through their lists.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using DLL_DataTables._CommonClasses;

namespace DLL_DataTables.UserAssets
{
	[System.Serializable]
    public class CaptainCardDesc 
    {
        public int cidx;
        public string c_name;
        public string c_desc;
        public string icon;
        public int gold;
        public int bb_id;
        public int grade;
        public string c_skill_name;
        public string c_skill_type;
        public string skill_voice;
        public string skill_sfx;
        public string get_card_anim_name;
        public int bot_pool;
        public string bot_conditon;
        public string str_template_type;
    }

    /// <summary>
    /// Each level-stat row carries both cidx and clv. fb_dodge is the only fractional stat here.
    /// </summary>
    [System.Serializable]
    public class CaptainCardLevelStatDesc
    {
        public int cidx;
        public int clv;
        public int maxhp;
        public double fb_dodge;
        public int u_cnt;
        public int u_gold;
        public int as_id;
        public int as_chargup;
        public int ingame_gold;
    }

    [System.Serializable]
    public class CaptainCardDataTable 
	{
		public List<CaptainCardDesc> card_list = new List<CaptainCardDesc>();
		public List<CaptainCardLevelStatDesc> card_lvlist = new List<CaptainCardLevelStatDesc>();
		public List<CardLevelupCaptionDesc> levelupcaption = new List<CardLevelupCaptionDesc>();

		protected bool bOpti = false;
		public void Optimize()
		{
			if(bOpti) return;

			bOpti = true;
		}
	}

    /// <summary>
    /// Inherits eftype, the range fields and ev1 to ev5 from SkillEffectDesc. The base CopyFrom
    /// copies only those, leaving sid and the strings added here unchanged.
    /// </summary>
    [System.Serializable]
    public class CardSkillEffectDesc : SkillEffectDesc
    {
        public int sid;
        public string icon1;
        public string icon2;
        public string desc;
        public string c_skill_desc;
        public string c_ingame_skill_desc;
    }

    [Serializable]
    public class CaptainCard_Skill_Effects_DataTable
    {
        public List<CardSkillEffectDesc> skilleffectlist = new List<CardSkillEffectDesc>();

        protected bool bOpti = false;
        public void Optimize()
        {
            if (bOpti) return;

            bOpti = true;
        }
    }

}
