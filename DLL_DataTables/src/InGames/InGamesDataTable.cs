/*
 * Holds one row per skill effect. Each row has script names for the install, run and finish
 * stages, targeting and range text, and int flags for which card or tile kinds can take the
 * effect. Rules_SkillEffects_DataTable keeps these rows in a list only.
 */
using GameRoom = DLL_Common.Enums.GameRoom;
using System.Collections.Generic;

namespace DLL_DataTables.InGames
{
    public class SkillEffectRuleDesc
    {
        public int efidx;
        public int cidx;
        public GameRoom.EffectEquipType equipType;
        public string effectname;
        public string eft_script_install;
        public string eft_script;
        public string eft_script_sub;
        public string eft_script_finish_prepare;
        public string eft_script_finish;
        public string targettype;
        public string teamspec;
        public int checktileskill;
        public GameRoom.EffectSkillType skilltype;
        public string rangelist;
        public int can_shipcard;
        public int can_captaincard;
        public int can_crewcard;
        public int can_baronbuff;
        public int can_evttile;
        public string process;
        public string mark_small;
        public string mark_big;
        public string eft_script_quake;
    }

    public class Rules_SkillEffects_DataTable
    {
        public List<SkillEffectRuleDesc> effectlist = new List<SkillEffectRuleDesc>();
        protected bool bOpti = false;

        /// <summary>
        /// Builds no lookup, so effectlist is the only collection of rows; the flag just makes
        /// repeat calls return.
        /// </summary>
        public void Optimize()
        {
            if ( bOpti )
                return;

            bOpti = true;
        }
    }
}
