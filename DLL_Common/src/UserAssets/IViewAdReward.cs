namespace DLL_Common.UserAssets
{
    /// <summary>
    /// Marks the rewards earned by watching an ad (game result, chest card, free chest).
    /// </summary>
    public interface IViewAdReward
    {
    }
}
