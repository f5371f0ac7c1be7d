/*
 * Boss reward page that finds its Label_Toll label on Awake; opening or refreshing calls
 * SetDisplay, which only checks that the label exists and writes nothing to it.
 */
using DLL_Common.Protocol.GameRoom;
using UnityEngine;

public class PageController_Ingame_BossReward : PageController
{
    UILabel lbContents;


    protected override void Awake()
    {
        base.Awake();
        lbContents = Util.FindChildRecursive(this.gameObject, "Label_Toll").GetComponent<UILabel>();
    }

    protected override void Open(int _pageCount)
    {
        PageCount = _pageCount;

        SetDisplay();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void PageRefresh(string _name)
    {
        this.SetDisplay();
    }

    private void SetDisplay()
    {
        if (lbContents == null)
        {
            return;
        }
    }
}
