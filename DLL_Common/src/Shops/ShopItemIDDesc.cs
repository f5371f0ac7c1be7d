/*
 * Shared shop types: a purchase counter, a price given as a RewardType with an amount, and the
 * identity base class that shop items derive from.
 */
using DLL_Common.UserAssets;

namespace DLL_Common.Shops
{
    public class BuyCountInfo
    {
        public int boughtcnt;
        public int maxcnt;
        public int remaincnt
        {
            // Computed on each read: maxcnt 5 and boughtcnt 3 give 2, and the result turns
            // negative if boughtcnt exceeds maxcnt.
            get { return this.maxcnt - this.boughtcnt; }
        }
    }
    public class PriceInfo
    {
        public DLL_Common.Enums.RewardType t;
        public int a;
    }

    public class ShopItemIDDesc
    {
        public long SICODE;
        public string mkt_ProductId;
        public int iapcode;
        public DLL_Common.Enums.ShopCorner corner;
        /// <summary>
        /// payCate defaults to Assets unless the creator sets another category.
        /// </summary>
        public DLL_Common.Enums.ShopItemPaymentCategory payCate = DLL_Common.Enums.ShopItemPaymentCategory.Assets;
    }

}
