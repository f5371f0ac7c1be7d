/*
 * Holds the tutorial configuration as eight row lists: steps, rewards, in-game dice steps,
 * pop-ups, fortress placements, skills, lobby steps and key-value settings. Every row class except
 * TutorialSkill carries a tuto_step field, and four of them also carry instep. Nothing in this
 * file joins the lists on these fields. Optimize only marks the table as optimized, and Valid
 * throws only if bValid is true, which nothing in this class sets.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using Enums = DLL_Common.Enums;

namespace DLL_DataTables.Tutorial
{
	[Serializable]
    public class TutorialStep
    {
        public int tuto_step;
        public string type;
        public int reward_ref;
    }

    [Serializable]
    public class TutorialPopUp
    {
        public int tuto_step;
        public int instep;
        public int popup_step;
        public string title;
        public string image;
        public string desc;
        public string focus_gameobject;
        public string focus_desc;
        public string lily_dialogue;
        public int lily_dialogue_wait;
    }

    [Serializable]
    public class TutorialFortress
    {
        public int tuto_step;
        public int pn;
        public int tileidx;
        public int lv;
        public int bStartPos;
        public int round;
    }

    [Serializable]
    public class TutorialDice
    {
        public int tuto_step;
        public int instep;
        public int next;
        public int round;
        public int dice1;
        public int dice2;
        public int ref_tutoskill;
        public int give_crew;
        public int cancel;
    }

    [Serializable]
    public class TutorialLobby
    {
        public int tuto_step;
        public int instep;
    }

    [Serializable]
    public class TutorialKeyValue
    {
        public int tuto_step;
        public int isBot;
        public int bbid;
        public int deck;
        public int bothp;
        public int captian;
        public int cp_lv;
        public int ship;
        public int sh_lv;
        public int give_crew;
        public int cw_lv;
        public int movedice;
    }

    [Serializable]
    public class TutorialReward
    {
        public int tuto_step;
        public int instep;
        public Enums.RewardType type;
        public int v1;
        public int v2;
    }

    [Serializable]
    public class TutorialSkill
    {
        public int idx;
        public Enums.RewardType type;
        public int slotidx;
    }



    [Serializable]
    public class Tutorial_DataTable
    {
        public List<TutorialStep> tuto_step = new List<TutorialStep>();
        public List<TutorialReward> tuto_reward = new List<TutorialReward>();
        /// <summary>
        /// Despite its name, ingame_instep holds TutorialDice rows.
        /// </summary>
        public List<TutorialDice> ingame_instep = new List<TutorialDice>();
        public List<TutorialPopUp> popup_list = new List<TutorialPopUp>();
        public List<TutorialFortress> fortress_list = new List<TutorialFortress>();
        public List<TutorialSkill> tuto_skill = new List<TutorialSkill>();
        public List<TutorialLobby> lobby_instep = new List<TutorialLobby>();
        /// <summary>
        /// Holds TutorialKeyValue rows, where a single row type carries many per-step settings as
        /// plain ints.
        /// </summary>
        public List<TutorialKeyValue> kv_list = new List<TutorialKeyValue>();

        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize()
		{
			if(bOpti) return;

			bOpti = true;
		}

        /// <summary>
        /// Before throwing, this checks only the flag and never the list contents, so a table with
        /// empty lists passes.
        /// </summary>
        public void Valid()
        {
            if (bValid)
                throw new Exception("Tutorial_DataTable Valid");
        }
    }



}
