/*
 * Daily-card shop corner. A corner holds refresh timestamps and maps int keys to inner lists. Each
 * inner list holds an order id, a purchase counter and priced item entries.
 */
using System;
using System.Collections.Generic;
using DLL_Common.UserAssets;

namespace DLL_Common.Shops
{
    public class DailyCardItem : ShopItemIDDesc
    {
        public ItemCommonDesc itm = new ItemCommonDesc();
        public PriceInfo price = new PriceInfo();
    }

    public class DailyCardInnerList
    {

        public int order_id;
        public BuyCountInfo BCI = new BuyCountInfo();
        public List<DailyCardItem> itmList = new List<DailyCardItem>();
    }

    public class DailyCardCorner
    {
        /// <summary>
        /// ShopID is static, so it belongs to the class and is not part of any corner instance's
        /// state. Its value is the DailyCard member of ShopCorner cast to int.
        /// </summary>
        public static int ShopID = (int)DLL_Common.Enums.ShopCorner.DailyCard;
        public DateTime recentrefresh_dt;
        public DateTime nextrefresh_dt;
        public bool bRefresh;
        public int remainTime;
        public float timesec;
        public Dictionary<int, DailyCardInnerList> innerList = new Dictionary<int, DailyCardInnerList>();
    }

}
