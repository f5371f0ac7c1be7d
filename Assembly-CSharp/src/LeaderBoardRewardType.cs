/// <summary>
/// Which reward table Popup_Leaderboard_Reward lists: the league grades' or endless PvP's.
/// </summary>
public enum LeaderBoardRewardType
{
    Reward_League,
    Reward_PVP,
}
