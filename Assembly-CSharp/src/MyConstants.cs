/// <summary>
/// The client's constants.
/// </summary>
public static class MyConstants
{
    public static class RewardType
    {
        /// <summary>The item type of a treasure chest.</summary>
        public const int TreasureChest = (int)DLL_Common.Enums.RewardType.Reward_Pack_TCBox;
    }
}
