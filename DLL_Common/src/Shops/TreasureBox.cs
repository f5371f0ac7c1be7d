/*
 * Shop item whose item descriptor is preset to type Reward_Pack_TCBox, with a separate price.
 */
using DLL_Common.UserAssets;
using DLL_Common.Enums;

namespace DLL_Common.Shops
{
    public class TreasureBox : ShopItemIDDesc
    {
        public ItemCommonDesc itm = new ItemCommonDesc { type = (int)RewardType.Reward_Pack_TCBox };
        public PriceInfo price = new PriceInfo();
    }
}
