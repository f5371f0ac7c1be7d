/*
 * Names each place an ad can be watched from; limits have only None.
 */
namespace DLL_Common.UserAssets
{
    public enum ViewAdType
    {
        CHEST_QUICK,
        GEM,
        CHEST_SLOT1,
        CHEST_SLOT2,
        CHEST_SLOT3,
        CHEST_FREE,
    }

    public enum ViewAdLimitType
    {
        None = 0,
    }
}
