/*
 * Shows a matchmaking wait popup. On opening it draws the current deck's captain, the league
 * bounty points, the grade icon and name, and that grade's rewards, then starts a match search. In
 * the NONE lobby state it asks the socket layer for a Dual game at once. In any other state it
 * starts a coroutine that waits five seconds and then asks for a Guide game. The close button
 * cancels the search before closing the page, and Close stops a pending guide coroutine so a page
 * that has already closed does not still ask for a match.
 */
using DLL_DataTables.League;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DLL_Common;
using Enums = DLL_Common.Enums;
using DLL_DataTables.DropContainers;

public class PageController_Lobby_Popup_Ranking_Loading : PageController
{

    private GameObject goClose;

    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        // The button's list is cleared before the handler is added, so the close button runs only
        // OnClickClose even if the prefab already held other delegates.
        this.goClose = Util.FindChildRecursive(this.gameObject, "Button_close");
        UIButton btn = this.goClose.GetComponent<UIButton>();
        btn.onClick.Clear();
        
        // NGUI finds the target method by this string, so renaming OnClickClose breaks the button
        // binding without a compile error.
        EventDelegate del = new EventDelegate(this, "OnClickClose");
        btn.onClick.Add(del);
    }
    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
        SetDisplay();
    }

	public override void Close ()
	{
        // The string form matches the StartCoroutine call in SetDisplay. Stopping it here keeps a
        // Guide search from being sent after the page has gone.
        StopCoroutine("StartGuideMode");
        base.Close();
	}
	
    #region local function
    void SetPageData(string _result)
    {
    }

    public override void PageRefresh(string _name)
    {

    }

    void SetDisplay()
    {
        // deckid is 1-based, so deck 1 reads deckList[0]. The first captain slot's sid becomes a
        // card id that builds the asset names below; for example, id 3 gives bundle key
        // Horse3_blue and sprite captain_3_blue_b.
        long captain_sid = MonoSingleton<MyUserData>.instance.srvData.deckList[MonoSingleton<MyUserData>.instance.deckid - 1].deckdata.captainSlots[0].card_sid;
        int captainid = Util.GetCardID_SID(Enums.RewardType.Reward_ITM_CaptainCard, captain_sid);

        string bunldeStarName = "Horse" + captainid + "_blue";
        string spriteStarName = "captain_" + captainid + "_blue_b";
        GameObject atlas_obj = ObjectLoader.Instance.Load("horse", bunldeStarName) as GameObject;
        UIAtlas atlas = atlas_obj.GetComponent<UIAtlas>();

        UISprite Sprite_Horse_captain_main = Util.FindChildRecursive(this.gameObject, "Sprite_Horse_captain_main").GetComponent<UISprite>();
        Sprite_Horse_captain_main.atlas = atlas;
        Sprite_Horse_captain_main.spriteName = spriteStarName;

        int bounty = MonoSingleton<MyUserData>.instance.srvData.leagueSummary.lg_btpt;
        int grade = MonoSingleton<MyUserData>.instance.srvData.leagueSummary.lg_grade;

        Util.FindChildRecursive(this.gameObject, "Label_BountyNum").GetComponent<UILabel>().text = bounty.ToString();

        // The grade row supplies both the icon, shown with a _b suffix, and the reward index used
        // to pick the reward rows below.
        LeagueGrade grade_info = ConfigData.theLeagueTable.league_grade.Find(p => p.grade == grade);
        Util.FindChildRecursive(this.gameObject, "Sprite_Top50").GetComponent<UISprite>().spriteName = grade_info.icon + "_b";
        Util.FindChildRecursive(this.gameObject, "Label_Condition").GetComponent<UILabel>().text = Util.GetCaption(grade_info.league_name);

        //  보상 설정
        UIGrid gridReward = Util.FindChildRecursive(this.gameObject, "Grid_Reward").GetComponent<UIGrid>();
        // Every reward slot is hidden first, so only the types present in this grade's rewards end
        // up visible.
        foreach(Transform c in gridReward.GetChildList())
        {
            c.gameObject.SetActive(false);
        }
        
        // All rows sharing the grade's reward index are collected, so one grade can show gem, gold
        // and box together. A repeated type writes into the same slot again, and the last row
        // wins.
        List<LeagueReward> leagueRewardList = ConfigData.theLeagueTable.reward_list.FindAll(_v => _v.idx == grade_info.reward);
        foreach (LeagueReward reward_info in leagueRewardList)
        {
            // Gem and gold amounts come from reward_v1 and are formatted with group separators,
            // e.g. 1500 becomes 1,500.
            if (reward_info.reward_t == Enums.RewardType.Reward_FC_Gem)
            {
                Util.FindChildRecursive(gridReward.gameObject, "Reward_Gem").SetActive(true);
                Util.FindChildRecursive(Util.FindChildRecursive(gridReward.gameObject, "Reward_Gem"), "Label_RewardNum").GetComponent<UILabel>().text = reward_info.reward_v1.ToString("N0");
            }
            if (reward_info.reward_t == Enums.RewardType.Reward_FC_Gold)
            {
                Util.FindChildRecursive(gridReward.gameObject, "Reward_Gold").SetActive(true);
                Util.FindChildRecursive(Util.FindChildRecursive(gridReward.gameObject, "Reward_Gold"), "Label_RewardNum").GetComponent<UILabel>().text = reward_info.reward_v1.ToString("N0");
            }
            if (reward_info.reward_t == Enums.RewardType.Reward_Pack_TCBox)
            {
                Util.FindChildRecursive(gridReward.gameObject, "Reward_Box").SetActive(true);

                string boxIcon = string.Empty;
                // For a box, reward_v1 is the box index looked up in the box table for its icon.
                // If no row matches, the icon name stays empty. reward_v2 is the count, shown as x
                // followed by the number.
                TCBoxPrimeInfo boxInfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward_info.reward_v1);
                if (boxInfo != null)
                {
                    boxIcon = boxInfo.icon;
                }
                Debug.Log(boxIcon);
                Util.FindChildRecursive(Util.FindChildRecursive(gridReward.gameObject, "Reward_Box"), "Sprite_Box").GetComponent<UISprite>().spriteName = boxIcon;
                Util.FindChildRecursive(Util.FindChildRecursive(gridReward.gameObject, "Reward_Box"), "Label_RewardNum").GetComponent<UILabel>().text = "x" + reward_info.reward_v2.ToString("N0");
            }
        }
        // The grid re-lays its children after their activation changed above.
        gridReward.Reposition();

        if (LobbyGUIManager.Instance.lobby_state == LobbyGUIManager.LOBBY_STATE.NONE)
        {
            WebSocketStateLobby.Instance.AskFindGame(Enums.GameMode.Dual);
        }
        else // 신규 or 길드튜토
        {
            // Stopping before starting keeps a single pending guide request when SetDisplay runs
            // again.
            StopCoroutine("StartGuideMode");
            StartCoroutine("StartGuideMode");
        }
    }

    public void OnClickClose()
    {
        // The match search is cancelled before the page closes, and Close then stops any pending
        // guide coroutine.
        WebSocketStateLobby.Instance.Request_GameMatch_CancelFind();
        PageManager.Instance.ClosePage(this.gameObject.name);
    }
     

    IEnumerator StartGuideMode()
    {
        yield return Util.GetWaitForSeconds(5.0f);
        WebSocketStateLobby.Instance.AskFindGame(Enums.GameMode.Guide);
    }
    #endregion
}
