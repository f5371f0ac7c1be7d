using UnityEngine;
using DLL_DataTables.RankGames;

/// <summary>
/// One row of the win-streak reward list: the streak range, its gold multiple and bounty bonus.
/// </summary>
public class Controller_Frame_WinningStreak_slot : MonoBehaviour
{
    public void SetItem(RankGame_WinStreak_RewardInfo _info)
    {
        Util.FindChildRecursive(this.gameObject, "Label_Win").GetComponent<UILabel>().text = _info.win_start + "~" + _info.win_end;
        Util.FindChildRecursive(this.gameObject, "Label_Gold").GetComponent<UILabel>().text = "x" + _info.bonus_Gold_multiple;
        Util.FindChildRecursive(this.gameObject, "Label_BTPT").GetComponent<UILabel>().text = "+" + _info.bonus_BTPT;
        Util.FindChildRecursive(this.gameObject, "Label_Caption").GetComponent<UILabel>().text = Util.GetCaption(_info.caption);
    }
}
