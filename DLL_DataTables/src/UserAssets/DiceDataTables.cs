/*
 * Loads move dice, battle dice and dice-option rows and turns the dice rows into lookups.
 * DiceDataTable.Optimize works in a fixed order. It parses each move dice's four gauge strings
 * into gage_list and groups the section numbers that match its ref_type into dic_numberRange. It
 * then links each move dice to the price row with the same idx and builds dictionaries for move
 * dice, battle dice and battle dice numbers. Problems found along the way set bValid, and Valid
 * checks battle dice face counts before throwing on bValid.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using Enums = DLL_Common.Enums;
using System.Linq;

namespace DLL_DataTables.UserAssets
{
    [Serializable]
    public class DiceGageDesc
    {
        /// <summary>
        /// Produced by ParseGageData. min is never greater than max, whatever order the source
        /// string used.
        /// </summary>
        public DiceSection section;
        public int min;
        public int max;
    }

    [Serializable]
    public class MoveDiceSectionDesc
    {
        public MoveDiceType type;
        public DiceSection section;
        public int number;
    }

	[System.Serializable]
    public class MoveDiceDesc 
    {
        public int idx;
        public int grade;
        public MoveDiceType ref_type;
        public int side;
        public string gageLow;
        public string gageMiddle;
        public string gageHigh;
        public string gageSpecial;
        public int sectionRate;
        public int doubleRate;
        public int specialRate;
        public Enums.eDiceOpt base_opt;
        public int cnt_add_opt;
        public string name;
        public string desc;
        public string icon;
        public string icon_result;
        public string dice_mesh;
        public string dice_material;
        public string dice_tail;
        public string dice_texture;
        /// <summary>
        /// Set by Optimize to the MoveDicePriceDesc with the same idx. It stays null when no price
        /// row matches.
        /// </summary>
        public MoveDicePriceDesc price_desc = null;

        /// <summary>
        /// Filled by ParseGageData in Low, Middle, High, Special order. A section is skipped when
        /// its string does not split into exactly two '~' parts.
        /// </summary>
        public List<DiceGageDesc> gage_list = new List<DiceGageDesc>();
        /// <summary>
        /// Filled by ParseNumberRangeData with the number of every MoveDiceSectionDesc whose type
        /// equals ref_type, grouped by section.
        /// </summary>
        public Dictionary<DiceSection, List<int>> dic_numberRange = new Dictionary<DiceSection, List<int>>();
    }

    [Serializable]
    public class MoveDicePriceDesc
    {
        public int idx;
        public Enums.RewardType reroll_type;
        public int reroll_value;
        public Enums.RewardType trans_type;
        public int trans_value;
    }

    [Serializable]
    public class BattleDiceDesc
    {
        public int idx;
        public int bbid;
        public int side;
        public int minGageEven;
        public int maxGageEven;
        public string name;
        public string desc;
        public string icon;
        public string c_script;
    }

    [Serializable]
    public class BattleDiceNum
    {
        public int idx;
        public int diceNum;
        public int rate;
    }

    [System.Serializable]
    public class DiceDataTable 
	{
        public List<MoveDiceSectionDesc> movedice_numlist = new List<MoveDiceSectionDesc>();
        public List<MoveDiceDesc> movedice_list = new List<MoveDiceDesc>();
        public List<MoveDicePriceDesc> movedice_price_list = new List<MoveDicePriceDesc>();
        public List<BattleDiceDesc> battledice_list = new List<BattleDiceDesc>();
		public List<BattleDiceNum> battledice_numlist = new List<BattleDiceNum>();

        /// <summary>
        /// Keyed by idx. On a repeated idx the first MoveDiceDesc stays and bValid is set.
        /// </summary>
        public Dictionary<int, MoveDiceDesc> dic_movedice = new Dictionary<int, MoveDiceDesc>();
        public Dictionary<int, BattleDiceDesc> dic_battledicedesc = new Dictionary<int, BattleDiceDesc>();
        /// <summary>
        /// Groups BattleDiceNum rows by idx in list order. Unlike the other dictionaries, a
        /// repeated idx is expected here and is not flagged.
        /// </summary>
        public Dictionary<int, List<BattleDiceNum>> dic_battledicenums = new Dictionary<int, List<BattleDiceNum>>();

        protected bool bOpti = false;
        protected bool bValid = false;

        /// <summary>
        /// Parsing runs first. A null gauge string or a non-numeric part throws there, and since
        /// bOpti is set last, such a failure leaves the table unmarked.
        /// </summary>
        public void Optimize()
		{
			if(bOpti) return;

            ParseGageData();
            ParseNumberRangeData();

            foreach (MoveDiceDesc node in movedice_list)
            {
                // A linear search for each move dice; when several price rows share an idx, the
                // first is used.
                MoveDicePriceDesc find = movedice_price_list.FirstOrDefault(x => x.idx == node.idx);

                if(find == null)
                    bValid = true;
                else
                    node.price_desc = find;
            }

            foreach (MoveDiceDesc node in movedice_list)
            {
                if (dic_movedice.ContainsKey(node.idx))
                    bValid = true;
                else
                    dic_movedice.Add(node.idx, node);
            }

            foreach (BattleDiceDesc node in battledice_list)
            {
                if (dic_battledicedesc.ContainsKey(node.idx))
                    bValid = true;
                else
                    dic_battledicedesc.Add(node.idx, node);
            }

            foreach (BattleDiceNum node in battledice_numlist)
            {
                if (!dic_battledicenums.ContainsKey(node.idx))
                {
                    dic_battledicenums.Add(node.idx, new List<BattleDiceNum>());
                }

                dic_battledicenums[node.idx].Add(node);
            }

            bOpti = true;
		}

        /// <summary>
        /// For each move dice, splits every gauge string on '~', and only a result of exactly two
        /// parts becomes a DiceGageDesc. For example, "3~7" and "7~3" both give min 3 and max 7,
        /// while "5", "" or "1~2~3" add nothing for that section.
        /// </summary>
        protected void ParseGageData()
        {
            foreach (MoveDiceDesc diceDesc in movedice_list)
            {
                string[] low = diceDesc.gageLow.Split('~');
                if(low.Length == 2)
                {
                    DiceGageDesc gageDesc = new DiceGageDesc();
                    gageDesc.section = DiceSection.Low;
                    int v1 = int.Parse(low[0]);
                    int v2 = int.Parse(low[1]);
                    gageDesc.min = v1 < v2 ? v1 : v2;
                    gageDesc.max = v1 > v2 ? v1 : v2;
                    diceDesc.gage_list.Add(gageDesc);
                }

                string[] middle = diceDesc.gageMiddle.Split('~');
                if (middle.Length == 2)
                {
                    DiceGageDesc gageDesc = new DiceGageDesc();
                    gageDesc.section = DiceSection.Middle;
                    int v1 = int.Parse(middle[0]);
                    int v2 = int.Parse(middle[1]);
                    gageDesc.min = v1 < v2 ? v1 : v2;
                    gageDesc.max = v1 > v2 ? v1 : v2;
                    diceDesc.gage_list.Add(gageDesc);
                }

                string[] high = diceDesc.gageHigh.Split('~');
                if (high.Length == 2)
                {
                    DiceGageDesc gageDesc = new DiceGageDesc();
                    gageDesc.section = DiceSection.High;
                    int v1 = int.Parse(high[0]);
                    int v2 = int.Parse(high[1]);
                    gageDesc.min = v1 < v2 ? v1 : v2;
                    gageDesc.max = v1 > v2 ? v1 : v2;
                    diceDesc.gage_list.Add(gageDesc);
                }

                
                string[] special = diceDesc.gageSpecial.Split('~');
                if (special.Length == 2)
                {
                    DiceGageDesc gageDesc = new DiceGageDesc();
                    gageDesc.section = DiceSection.Special;
                    int v1 = int.Parse(special[0]);
                    int v2 = int.Parse(special[1]);
                    gageDesc.min = v1 < v2 ? v1 : v2;
                    gageDesc.max = v1 > v2 ? v1 : v2;
                    diceDesc.gage_list.Add(gageDesc);
                }
            }
        }

        /// <summary>
        /// Compares every move dice with every section row, so the cost grows with the product of
        /// the two list sizes. With rows (A,Low,1), (A,Low,2) and (A,High,6), a dice whose ref_type
        /// is A gets Low:[1,2] and High:[6]. Repeated numbers are kept, and dice that share a
        /// ref_type each get their own lists.
        /// </summary>
        protected void ParseNumberRangeData()
        {
            foreach (MoveDiceDesc diceDesc in movedice_list)
            {
                foreach (MoveDiceSectionDesc sectionDesc in movedice_numlist)
                {
                    if(diceDesc.ref_type == sectionDesc.type)
                    {
                        if (!diceDesc.dic_numberRange.ContainsKey(sectionDesc.section))
                            diceDesc.dic_numberRange.Add(sectionDesc.section, new List<int>());

                        diceDesc.dic_numberRange[sectionDesc.section].Add(sectionDesc.number);
                    }
                }
            }
        }

        /// <summary>
        /// Each battle dice needs number rows under its idx, and the row count must equal its side
        /// value: side 6 with five rows throws. Optimize must run first, since dic_battledicenums
        /// is empty until then.
        /// </summary>
        public void Valid()
        {
            foreach(var node in battledice_list)
            {
                if (!dic_battledicenums.ContainsKey(node.idx))
                    throw new Exception(string.Format("battledice_desc idx : {0} no exits in dic_battledicenums", node.idx));

                if (dic_battledicenums[node.idx].Count != node.side)
                    throw new Exception(string.Format("battledice_desc idx : {0} side [{1}] no match dic_battledicenums [{2}]", node.idx, node.side, dic_battledicenums[node.idx].Count));
            }

            // bValid is set by a duplicate move dice idx, a move dice with no price row, or a
            // duplicate battle dice idx, so this one message covers all three cases.
            if (bValid)
				throw new Exception("dic_movedice duplicate idx");
        }
	}

    public enum BattleZone
    {
        Dark,
        Gray,
        Bright,
    }

    [Serializable]
    public class OptRate
    {
        public Enums.eDiceOpt dice_opt;
        public int rate;
    }

    [Serializable]
    public class RangeQualityRate
    {
        public int cnt_total_slot;
        public int ref_slot_range_list;
        public int rate;
    }

    [Serializable]
    public class SlotQualityDesc
    {
        public int idx;
        public Enums.eSlotType opt_type;
        public int opt_slot_idx;
        public Enums.eOptRange range_type;
    }

    [Serializable]
    public class OptValueDesc
    {
        public Enums.eOptRange range_type;
        public Enums.eDiceOpt dice_opt;
        public int min;
        public int max;
    }

    /// <summary>
    /// Keeps the reroll rates, slot quality rows and option value ranges exactly as deserialized;
    /// its Optimize has no body.
    /// </summary>
    [Serializable]
    public class DiceOptDataTable
    {
        protected bool bOpti = false;
        protected bool bValid = false;

        public List<OptRate> reroll_opt_rate = new List<OptRate>();
        public List<RangeQualityRate> reroll_quality_rate = new List<RangeQualityRate>();

        public List<SlotQualityDesc> slot_quality_list = new List<SlotQualityDesc>();
        public List<OptValueDesc> opt_value_list = new List<OptValueDesc>();

        public void Optimize()
        {
            
        }
    }

    [Serializable]
    public class OptCaptionDesc
    {
        public Enums.eDiceOpt dice_opt;
        public int min;
        public int max;
        public string opt_min;
        public string opt_max;
        public string opt_name;
        public string opt_icon;
        public string opt_icon_mini;
        public string opt_effect;
        public string opt_desc;
    }

    /// <summary>
    /// Keeps opt_range_list exactly as deserialized; its Optimize has no body.
    /// </summary>
    [Serializable]
    public class DiceOptsClientDataTable
    {
        protected bool bOpti = false;
        protected bool bValid = false;

        public List<OptCaptionDesc> opt_range_list = new List<OptCaptionDesc>();
        
        public void Optimize()
        {

        }
    }

}
