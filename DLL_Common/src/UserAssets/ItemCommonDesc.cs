/*
 * Generic item descriptor: an int type, three int values v1 to v3, GoldTrans, and a trans_type
 * RewardType.
 */
namespace DLL_Common.UserAssets
{
    public class ItemCommonDesc
    {
        public int type;
        public int v1;
        public int v2;
        public int v3;

        public int GoldTrans;
        public DLL_Common.Enums.RewardType trans_type;
    }
}
