/*
 * Picks a box from weighted tables for bonus chests. Optimize turns each quality row into a slice
 * of a number range, grouped by reward_ref, then quality, then bbid. PopTCBox and PopFreeTCBox
 * find a chest by chidx, follow its reward_ref to those ranges and roll a random number into them.
 * getRewardDesc and getFreeRewardDesc return the reward row for a picked box. Optimize must run
 * first: until then dic_bgp_list is empty, and every pop and lookup returns null or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DLL_Common.Enums;

namespace DLL_DataTables.Rewards
{
    public class PopTCBoxResult
    {
        public bool init_opc; // 첫 오픈 여부
        public int tcbox_idx;
    }

    /// <summary>
    /// One weighted slice: a roll in [m_nBegin, m_nEnd) picks tcbox_id.
    /// </summary>
    public class BoardNode
    {
        public int tcbox_id = 0;
        public int m_nBegin = 0;
        public int m_nEnd = 0;
    }

    public class BoardGamePointChest
    {
        protected List<BoardNode> m_listBoard = new List<BoardNode>();
        /// <summary>
        /// Multiplies each rarity when a slice is added; at 1 the weight equals the rarity.
        /// </summary>
        public readonly int m_nRate = 1;
        /// <summary>
        /// m_nMaxVal grows as slices are appended, so the slices tile [m_nMinVal, m_nMaxVal) with
        /// no gaps; m_nMinVal stays 0 unless it is set from outside.
        /// </summary>
        public int m_nMinVal = 0;
        public int m_nMaxVal = 0;

        public void Add(BoardNode node)
        {
            m_listBoard.Add(node);
        }

        public int Gocha(Random ran)
        {
            // Random.Next(min, max) excludes max and returns min when the two are equal. With
            // rarities 10 and 30 the slices are [0,10) and [10,40), and a roll of 25 picks the
            // second box. Random.Next throws if max ends up below min.
            int nGocha = ran.Next(m_nMinVal, m_nMaxVal);
            foreach (BoardNode node in m_listBoard)
            {
                if (node.m_nBegin <= nGocha && nGocha < node.m_nEnd)
                    return node.tcbox_id;
            }
            // 0 means no slice matched; with only rarity-0 rows the range is [0,0), the roll is 0
            // and nothing matches.
            return 0;
        }
    }

    public class BoardGamePointChestList
    {
        public Dictionary<eQuality, Dictionary<int, BoardGamePointChest>> dic_chestList = new Dictionary<eQuality, Dictionary<int, BoardGamePointChest>>();
        
        /// <summary>
        /// Creates the quality level and the bbid level on first use, then appends the row as the
        /// next slice after the current end.
        /// </summary>
        public void Add(int bbid, BonusChestsQualityDesc bc_rd)
        {
            if (!dic_chestList.ContainsKey((eQuality)bc_rd.quality))
            {
                dic_chestList.Add((eQuality)bc_rd.quality, new Dictionary<int, BoardGamePointChest>());
            }

            if (!dic_chestList[(eQuality)bc_rd.quality].ContainsKey(bbid))
            {
                dic_chestList[(eQuality)bc_rd.quality].Add(bbid, new BoardGamePointChest());
            }

            // Rarity 10 on a chest that already ends at 30 yields slice [30,40) and moves the end
            // to 40.
            int nRate = bc_rd.rarity * dic_chestList[(eQuality)bc_rd.quality][bbid].m_nRate;

            BoardNode node = new BoardNode() { tcbox_id = bc_rd.tcbox_id, m_nBegin = dic_chestList[(eQuality)bc_rd.quality][bbid].m_nMaxVal, m_nEnd = dic_chestList[(eQuality)bc_rd.quality][bbid].m_nMaxVal + nRate };
            dic_chestList[(eQuality)bc_rd.quality][bbid].Add(node);
            dic_chestList[(eQuality)bc_rd.quality][bbid].m_nMaxVal += nRate;
        }

        /// <summary>
        /// Returns 0 when the quality or bbid has no chest, the same value as a roll that hits no
        /// slice.
        /// </summary>
        public int Gocha(eQuality quality, int bbid, Random ran)
        {
            if (!dic_chestList.ContainsKey(quality))
                return 0;
            if (!dic_chestList[quality].ContainsKey(bbid))
                return 0;

            return dic_chestList[quality][bbid].Gocha(ran);
        }
    }

    public class BonusChests_RewardDesc
    {
        public int reward_ref;
        public int tcbox_id;
        public int bbgrade;
        public GamePointBonusChestType type;
        public int needpoint;
        public int openbygem_perone;
    }

    public class BonusChests_GamePointChestDesc
    {
        public int chidx;
        public string name_desc;
        public string expl_desc;
        public string icon;
        public int quality_cnt;
        public int reward_ref;
        public int init_tcbox_id;
    }

    public class BonusChests_FreeChestDesc
    {
        public int chidx;
        public string name_desc;
        public string expl_desc;
        public int open_secs;
        public int max_stack;
        public int reward_ref;
        public int init_tcbox_id;
    }


    public class BonusChestsQualityDesc
    {
        public int reward_ref;
        public int tcbox_id;
        public int bbid;
        public int quality;
        public int rarity;
    }

    public class BonusChestsDataTable
    {
        public List<BonusChests_FreeChestDesc> freeChest_List = new List<BonusChests_FreeChestDesc>();
        public List<BonusChests_GamePointChestDesc> gpChest_List = new List<BonusChests_GamePointChestDesc>();
        public List<BonusChests_RewardDesc> rewardinfo_list = new List<BonusChests_RewardDesc>();
        public List<BonusChestsQualityDesc> quality_list = new List<BonusChestsQualityDesc>();
        
        protected Dictionary<int, BoardGamePointChestList> dic_bgp_list = new Dictionary<int, BoardGamePointChestList>();
        protected bool bOpti = false;
        protected bool bValid = false;

        public void Valid()
        {
            if (bValid)
                throw new Exception("BonusChestsDataTable Valid");
        }

        public void Optimize()
        {
            if (bOpti)
                return;

            // Rows keep their list order inside each chest, so slice order follows quality_list.
            foreach (BonusChestsQualityDesc chest in quality_list)
            {
                if (!dic_bgp_list.ContainsKey(chest.reward_ref))
                {
                    dic_bgp_list.Add(chest.reward_ref, new BoardGamePointChestList());
                }
                dic_bgp_list[chest.reward_ref].Add(chest.bbid, chest);
            }
            
            bOpti = true;
        }

        public PopTCBoxResult PopTCBox(int chestid, int bbid, int opc, Random rand)
        {
            // Returns null when no game point chest has this chidx or its reward_ref has no
            // quality rows; the first chest with a matching chidx is used.
            BonusChests_GamePointChestDesc gp_data = gpChest_List.FirstOrDefault(x => x.chidx == chestid);
            if (gp_data == null)
            {
                return null;
            }

            if (!dic_bgp_list.ContainsKey(gp_data.reward_ref))
            {
                return null;
            }

            eQuality qual = eQuality.Normal;
            // Quality becomes High once opc reaches quality_cnt, and init_opc is true in the same
            // case: with quality_cnt 3, opc 2 rolls Normal with init_opc false, and opc 3 rolls
            // High with init_opc true.
            if (gp_data.quality_cnt <= opc)
                qual = eQuality.High;

            return new PopTCBoxResult() { init_opc = ( gp_data.quality_cnt > opc )? false:true, tcbox_idx = dic_bgp_list[gp_data.reward_ref].Gocha(qual, bbid, rand) };
        }

        public int PopFreeTCBox(int chestid, int bbid, Random rand)
        {
            BonusChests_FreeChestDesc gp_data = freeChest_List.FirstOrDefault(x => x.chidx == chestid);
            if (gp_data == null)
            {
                return 0;
            }

            if (!dic_bgp_list.ContainsKey(gp_data.reward_ref))
            {
                return 0;
            }

            // Free chests always roll the Normal table and return 0 instead of null on a miss.
            return dic_bgp_list[gp_data.reward_ref].Gocha(eQuality.Normal, bbid, rand);
        }

        public BonusChests_RewardDesc getRewardDesc(int chestid, int bbid, int tcbox_id)
        {
            BonusChests_GamePointChestDesc gp_data = gpChest_List.FirstOrDefault(x => x.chidx == chestid);
            if (gp_data == null)
            {
                return null;
            }
            
            if (!dic_bgp_list.ContainsKey(gp_data.reward_ref))
            {
                return null;
            }

            // The bbid argument is matched against bbgrade; the dictionary check above only gates
            // the call, and the row itself comes from a linear scan of rewardinfo_list.
            return rewardinfo_list.FirstOrDefault( x => x.tcbox_id == tcbox_id && x.reward_ref == gp_data.reward_ref && x.bbgrade == bbid );
        }
        public BonusChests_RewardDesc getFreeRewardDesc(int chestid, int bbid, int tcbox_id)
        {
            BonusChests_FreeChestDesc gp_data = freeChest_List.FirstOrDefault(x => x.chidx == chestid);
            if (gp_data == null)
            {
                return null;
            }

            if (!dic_bgp_list.ContainsKey(gp_data.reward_ref))
            {
                return null;
            }

            return rewardinfo_list.FirstOrDefault(x => x.tcbox_id == tcbox_id && x.reward_ref == gp_data.reward_ref && x.bbgrade == bbid);
        }
    }
}
