/*
 * Holds tutorial data in seven separate lists: step nodes, per-step setup, deck rows, dialogue
 * lines, rewards, bot settings and fortress tiles. Rows tied to a step carry guide_step, while
 * setup and node rows carry ref_deck and ref_reward integers. Nothing in this table resolves those
 * integers or sorts the lists.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Enums;

namespace DLL_DataTables.Guide
{
    public class GuideNodeDesc
    {
        public int guide_step;
        public int bbid;
        public bool canTakeReward;
        public int ref_reward;
    }

    public class GuideSetupDesc
    {
        public int guide_step;
        public int isBot;
        public int hp;
        public int gold;
        public int ref_deck;
    }

    public class GuideDeckDesc
    {
        public int idx;
        public RewardType type;
        public int order;
        public int cardidx;
        public int lv;
    }

    public class GuideDialogueDesc
    {
        public int guide_step;
        public string scene;
        public int order;
        public string dialogue;
    }

    public class GuideRewardDesc
    {
        public int idx;
        public bool canTakeSkip;
        public RewardType type;
        public int v1;
        public int v2;
    }

    public class GuideBotAIDesc
    {
        public int guide_step;
        public int match_id;
        public int btpt;
    }

    public class GuideFortressDesc
    {
        public int guide_step;
        public int pn;
        public int tileidx;
        public int lv;
        public int bStartPos;
    }

    public class Guide_DataTable
    {
        public List<GuideNodeDesc> guide_list = new List<GuideNodeDesc>();
        public List<GuideSetupDesc> setup_list = new List<GuideSetupDesc>();
        public List<GuideDeckDesc> deck_list = new List<GuideDeckDesc>();
        public List<GuideDialogueDesc> dialogue_list = new List<GuideDialogueDesc>();
        public List<GuideRewardDesc> reward_list = new List<GuideRewardDesc>();
        public List<GuideBotAIDesc> ai_list = new List<GuideBotAIDesc>();
        public List<GuideFortressDesc> fortress_list = new List<GuideFortressDesc>();
        
        protected bool bOpti = false;
        protected bool bValid = false;

        /// <summary>
        /// Builds no index; the flag only makes later calls return at once.
        /// </summary>
        public void Optimize()
        {
            if (bOpti)
                return;
            
            bOpti = true;
        }

        /// <summary>
        /// Throws only when bValid is true; no member of this class sets it, so with this class
        /// alone the call does nothing.
        /// </summary>
        public void Valid()
        {
            if ( bValid )
                throw new Exception("Guide_DataTable Valid");
        }
    }
}
