/*
 * Holds the shop's fixed products in four corner lists that share the IShopCornerDesc base, plus
 * side lists for daily card items, rotation, prices and IAP codes. Optimize must run before
 * GetCornerDesc can find anything: it fills dic_shopcorner from all four lists, keyed by SICODE,
 * and parses each package's arr_dp_bbid into bbid_list. A repeated SICODE, even across different
 * corners, keeps the first row and sets bValid. Valid throws when no beginner package exists or
 * when Optimize recorded a duplicate.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using Enums = DLL_Common.Enums;

namespace DLL_DataTables.Shops
{
    /// <summary>
    /// Base for every corner row. SICODE is the dic_shopcorner key, so it must be unique across all
    /// four corner lists, not only within one.
    /// </summary>
    [System.Serializable]
    public class IShopCornerDesc
    {
        public Enums.ShopCorner corner;
        public long SICODE;
        public string givemode;
    }

    [System.Serializable]
    public class CommonProductDesc : IShopCornerDesc
    {
        public Enums.RewardType itm_type;
        public int itm_v1;
        public int itm_v2;
        public int iapcode;
        /// <summary>
        /// Defaults to CP when the source omits a price type.
        /// </summary>
        public Enums.RewardType price_type = Enums.RewardType.Reward_FC_CP;
        public int price_v1;
        public string item_name;
        public string icon_name;
    }

    [System.Serializable]
    public class DailyCardDesc : IShopCornerDesc
    {
        public int orderid;
        public long SICODE_multi;
        public int ref_itm_list_idx;
    }

    [System.Serializable]
    public class TreasureBoxDesc : IShopCornerDesc
    {
        public int orderid;
        public int bb_id;
        public int look_tcbox_idx;
        public Enums.RewardType price_t;
        public int price_a;
        public int tcbox_idx;
    }

    [System.Serializable]
    public class StablePackageDesc : IShopCornerDesc
    {
        public Enums.ePackType pack_type;
        public int bbid;
        public string bundle;
        public string imgprefab;
        public string bn_bundle;
        public string bn_prefeb;
        public int iapcode;
        public Enums.RewardType price_t;
        public int price_a;
        public int ref_itm_list_idx;
        public int canbuy_cnt;
        public string desc;
        public int pk_display;
        public string arr_dp_bbid;

        /// <summary>
        /// Filled by Optimize from arr_dp_bbid. Because this is a HashSet, a bbid that appears
        /// twice in the string is stored once.
        /// </summary>
        public HashSet<int> bbid_list = new HashSet<int>();
    }

    [System.Serializable]
    public class DailyCard_Product_ShuffleDesc
    {
        public int gidx;
        public int bb_id;
        public int rarity;
        public Enums.RewardType type;
        public int card_id;
    }

    [System.Serializable]
    public class ItemOnPackageDesc
    {
        public int gidx;
        public Enums.RewardType type;
        public int v1;
        public int v2;
    }

    [System.Serializable]
    public class DailyCardRotation
    {
        public int index;
        public DayOfWeek dayofweek;
        public int cnt;
        public int extar_cnt;
    }

    [System.Serializable]
    public class DailycardPrice
    {
        public int idx;
        public Enums.RewardType card_type;
        public int card_grade;
        public Enums.RewardType price_t;
        public long default_price;
        public long inc_price;
        public int max_cnt;

        /// <summary>
        /// Returns the cost of going from bought_cnt cards to multi_cnt cards in total. It takes
        /// the difference of two arithmetic-series sums in which card k costs default_price +
        /// (k-1)*inc_price. With default 100, inc 10, bought 2 and multi 5: 210 and 600, giving
        /// 390, which is 120+130+140. The division by 2 is exact because n*(2a+(n-1)d) is always
        /// even. A multi_cnt below bought_cnt gives a negative result.
        /// </summary>
        public long GetMultiCardPrice(int bought_cnt, int multi_cnt)
        {
            long price_val_1 = bought_cnt * (2 * default_price + (bought_cnt - 1) * inc_price) / 2;
            long price_val_2 = multi_cnt * (2 * default_price + (multi_cnt - 1) * inc_price) / 2;

            return price_val_2 - price_val_1;
        }

        /// <summary>
        /// Price of the next single card after bought_cnt purchases, which works out to
        /// default_price + inc_price*bought_cnt. With default 100, inc 10 and bought 2 it gives
        /// 120, the same as GetMultiCardPrice(2, 3).
        /// </summary>
        public long GetOneCardPrice(int bought_cnt)
        {
            int b = bought_cnt + 1;
            return default_price + (inc_price * (b - 1));
        }
    }

    [System.Serializable]
    public class StableIAPCode
    {
        public int iapcode;
        public string ProductId_ios;
        public string ProductId_google;
        public long mmr_price;
        public string desc;
    }

    [System.Serializable]
    public class Shop_StableProductsDataTable
    {
        public List<CommonProductDesc        > corner_common       = new List<CommonProductDesc        >();
        public List<DailyCardDesc            > corner_dailycard    = new List<DailyCardDesc            >();
        public List<TreasureBoxDesc          > corner_treasurebox  = new List<TreasureBoxDesc          >();
        public List<StablePackageDesc        > corner_stablepackage= new List<StablePackageDesc        >();
        public Dictionary<long, IShopCornerDesc >
            dic_shopcorner= new Dictionary<long, IShopCornerDesc>();
        public List<DailyCard_Product_ShuffleDesc> dailycard_products_itm_list = new List<DailyCard_Product_ShuffleDesc>();
        public List<ItemOnPackageDesc> stablepackage_products_itm_list = new List<ItemOnPackageDesc>();
        public List<DailyCardRotation> dailycard_rotation = new List<DailyCardRotation>();
        public List<DailycardPrice> dailycard_price = new List<DailycardPrice>();
        public List<StableIAPCode> iapcode_list = new List<StableIAPCode>();

        /// <summary>
        /// Returns null when the SICODE is absent. It also returns null when the stored row is not
        /// a T, because of the as cast: asking for a TreasureBoxDesc with a common product's SICODE
        /// gives null.
        /// </summary>
        public T GetCornerDesc<T>(long SICODE) where T : IShopCornerDesc
        {
            if (dic_shopcorner.ContainsKey(SICODE))
                return dic_shopcorner[SICODE] as T;
            else
                return null;
        }

        protected bool bOpti = false;
        /// <summary>
        /// Set by Optimize when a SICODE repeats; Valid turns it into an exception.
        /// </summary>
        protected bool bValid = false;

        /// <summary>
        /// The lists are indexed in a fixed order: common, daily card, treasure box, then stable
        /// package. On a SICODE collision, the row met first in that order is the one kept.
        /// </summary>
        public void Optimize()
        {
            if (bOpti) return;

            foreach (CommonProductDesc node in corner_common)
            {
                if (dic_shopcorner.ContainsKey(node.SICODE))
                    bValid = true;
                else
                    dic_shopcorner.Add(node.SICODE, node);
            }

            foreach (DailyCardDesc node in corner_dailycard)
            {
                if (dic_shopcorner.ContainsKey(node.SICODE))
                    bValid = true;
                else{
                    dic_shopcorner.Add(node.SICODE, node);
                }
            }

            foreach (TreasureBoxDesc node in corner_treasurebox)
            {
                if (dic_shopcorner.ContainsKey(node.SICODE))
                    bValid = true;
                else
                    dic_shopcorner.Add(node.SICODE, node);
            }

            // The bbid parsing below runs for every package row, including one whose duplicate
            // SICODE kept it out of the dictionary.
            foreach (StablePackageDesc node in corner_stablepackage)
            {
                if (dic_shopcorner.ContainsKey(node.SICODE))
                    bValid = true;
                else
                    dic_shopcorner.Add(node.SICODE, node);

                // Expects a form like "[1,2,3]"; "[]" gives an empty list. A null value throws, and a
                // non-numeric item makes int.Parse throw, partway through the loop and before bOpti
                // is set.
                string parse = node.arr_dp_bbid;
                parse = parse.Replace("[", "");
                parse = parse.Replace("]", "");

                // RemoveEmptyEntries drops the empty piece that "[]" or a trailing comma leaves.
                // Items are not trimmed here, though int.Parse accepts surrounding white space.
                string[] items = parse.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < items.Length; i++)
                    node.bbid_list.Add(int.Parse(items[i]));
            }

            bOpti = true;
        }

        /// <summary>
        /// The beginner-package check runs before the duplicate check. bValid only becomes true
        /// inside Optimize, so the duplicate check means nothing until Optimize has run.
        /// </summary>
        public void Valid()
        {
            bool beginnerpack = false;
            foreach(var node in corner_stablepackage)
            {
                if (node.pack_type == Enums.ePackType.SB_Beginner)
                    beginnerpack = true;
            }

            if (!beginnerpack)
                throw new Exception("do not have BeginnerPack");

            if (bValid)
                throw new Exception("Shop_StableProductsDataTable Valid");
        }
    }


}
