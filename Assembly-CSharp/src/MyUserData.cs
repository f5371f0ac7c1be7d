using DLL_Common.Enums;
using DLL_Common.Protocol.Lobby;

/// <summary>
/// The player's data on this device.
/// </summary>
public class MyUserData : MonoSingleton<MyUserData>
{
    public SystemLanguage language = SystemLanguage.ko;
    public int wins;
    public int checkAppPar;
    /// <summary>What the server said at check-in, kept up to date by its later replies.</summary>
    public Response_CheckIn srvData;
    /// <summary>What the shop sells, as the server last said.</summary>
    public Response_Shop_Enter srvShop;
    /// <summary>The leaderboards as the server last sent them.</summary>
    public LeaderBoard srvLeaderBoard_EndlessPVP = new LeaderBoard();
    public LeaderBoard srvLeaderBoard_League = new LeaderBoard();
    public LeaderBoard srvLeaderBoard_KOWins = new LeaderBoard();
    public LeaderBoard srvLeaderBoard_StraightWins = new LeaderBoard();
    public LeaderBoard srvLeaderBoard_BossKill = new LeaderBoard();
    /// <summary>A league grade reached and not yet shown, 0 when none.</summary>
    public int clupgrade;
    /// <summary>The deck played, from 1.</summary>
    public int deckid = 1;
}
