/*
 * Fills one leaderboard row from a server rank node. It writes the rank, nickname and score into
 * the row's child labels and keeps the rank in ranking.
 */
using UnityEngine;
using DLL_Common.Protocol.Lobby;

/// <summary>
/// One row of a leaderboard: rank, name and score.
/// </summary>
public class LeaderboardUserController : MonoBehaviour
{
    public int ranking;

    public void SetNode(LeaderBoardRankNode _node, LeaderBoardTabType _tab)
    {
        this.ranking = _node.ranking;
        Util.FindChildRecursive(this.gameObject, "Label_Rank").GetComponent<UILabel>().text = _node.ranking.ToString();
        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = _node.nick;
        // N0 adds group separators and drops decimals; under an English culture, 12345 becomes
        // 12,345.
        Util.FindChildRecursive(this.gameObject, "Label_Score").GetComponent<UILabel>().text = _node.score.ToString("N0");
    }
}
