/*
 * Shows the win streak reward list. Awake instantiates one slot prefab from Resources for each row
 * of the win streak reward table, passes the row to that slot's controller, and lays the grid out
 * once. The list is built only in Awake, and the close button closes the page.
 */
using UnityEngine;
using DLL_DataTables.RankGames;

public class PageController_Lobby_Popup_WinningStreak : PageController
{
    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        EventDelegate del = new EventDelegate(this, "OnClickClose");
        Util.FindChildRecursive(this.gameObject, "Button_close").GetComponent<UIButton>().onClick.Add(del);

        // The first UIGrid found under this page receives all the slots, and Reposition runs once
        // after they are all attached.
        UIGrid grd = this.gameObject.GetComponentInChildren<UIGrid>();
        GameObject goSlot = Resources.Load("LobbyItem/Frame_WinningStreak_slot") as GameObject;
        foreach(RankGame_WinStreak_RewardInfo winStreak_info in ConfigData.theRankGame_RankRules_DataTable.winstreak_reward_list)
        {
            GameObject goItem = GameObject.Instantiate<GameObject>(goSlot);
            Util.AttachTransform(goItem, grd.transform);

            goItem.GetComponent<Controller_Frame_WinningStreak_slot>().SetItem(winStreak_info);
        }
        grd.Reposition(); 
    }


    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
    }

	public override void Close ()
	{
        base.Close();
	}
	
    #region local function
    void SetPageData(string _result)
    {
    }

    public override void PageRefresh(string _name)
    {
    }

    void OnClickFreeAD()
    {

    }


    void OnClickClose()
    {
        PageManager.Instance.ClosePage(this.gameObject.name);
    }

    #endregion
}
