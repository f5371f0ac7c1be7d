/*
 * Shows a league promotion popup for the grade held in MyUserData.clupgrade. Open copies that
 * grade into cur_clid and clears the shared value. SetDisplay then fills the title, grade icon and
 * league name, and turns on reward slots from the league table rows whose idx equals the grade's
 * reward. Gem, gold and treasure chest rewards each have their own slot in the grid, and other
 * reward types are not shown. The yellow button is wired in Awake to close the page through
 * PageManager.
 */
using System;



using UnityEngine;

using DLL_DataTables.League;

using DLL_DataTables;

using DLL_Common;

using DLL_DataTables.DropContainers;

using Common_RewardType = DLL_Common.Enums.RewardType;



/// <summary>
/// Promotion popup for the grade stored in MyUserData.clupgrade, read once on open.
/// </summary>
public class PageController_Lobby_Popup_League_Up : PageController

{

    /// <summary>
    /// Holds the grade copied in Open and keeps it for SetDisplay; it stays 0 until the first open.
    /// </summary>
    private int cur_clid = 0;



    public PageController_Lobby_Popup_League_Up() { }



    protected override void Awake()

    {

        base.Awake();



        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");

        // The click reaches OnClickClose by its method name as a string, so renaming that method
        // breaks this button.
        Util.FindChildRecursive(gameObject, "Button_Yellow").GetComponent<UIButton>().onClick.Add(evt_close);

    }



    protected override void Open(int _pageCount)
    {
        PageCount = _pageCount;
        // Copied before the reset so SetDisplay still has the grade while the shared value reads 0
        // at once.
        cur_clid = MonoSingleton<MyUserData>.instance.clupgrade;
        MonoSingleton<MyUserData>.instance.clupgrade = 0;
        SetDisplay();
    }



    public override void Close()

    {

        base.Close();

    }



    #region ------------------------------ page data ------------------------------

    void SetPageData(string _result)

    {

    }

    #endregion



    #region ------------------------------ page message ------------------------------

    public override void PageRefresh(string _name)

    {

    }

    #endregion



    #region ------------------------------ display ------------------------------

    /// <summary>
    /// Throws if cur_clid has no league_grade row, for example 0 when the popup is opened without a
    /// pending promotion.
    /// </summary>
    void SetDisplay()
    {
        // The caption gets the numeric grade as {0}; for example, grade 3 fills the placeholder
        // with "3".
        Util.FindChildRecursive(gameObject, "Label_Title_Grade_Up").GetComponent<UILabel>().text = String.Format(Util.GetCaption("lobby_board_gradeup_sub"), cur_clid);

        LeagueGrade grade_info = ConfigData.theLeagueTable.league_grade.Find(p => p.grade == cur_clid);
        // The sprite name is the grade's icon name with "_b" appended.
        Util.FindChildRecursive(gameObject, "Sprite_Top7").GetComponent<UISprite>().spriteName = grade_info.icon + "_b";
        Util.FindChildRecursive(gameObject, "Label_Condition").GetComponent<UILabel>().text = Util.GetCaption(grade_info.league_name);

        UIGrid uigrid = Util.FindChildRecursive(gameObject, "Grid_Reward").GetComponent<UIGrid>();

        // Slots start hidden so only this grade's reward types appear; Reposition then packs them.
        foreach (Transform tr in uigrid.GetChildList())

            tr.gameObject.SetActive(false);



        // Several rows can share the grade's reward idx, and a later row of the same type
        // overwrites the label written by an earlier one.
        foreach (LeagueReward reward_info in ConfigData.theLeagueTable.reward_list.FindAll(p => p.idx == grade_info.reward))
        {
            if (reward_info.reward_t == Common_RewardType.Reward_FC_Gem)
            {
                Util.FindChildRecursive(uigrid.gameObject, "Reward_Gem").SetActive(true);
                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Gem"), "Label_RewardNum").GetComponent<UILabel>().text = reward_info.reward_v1.ToString("N0");
            }

            if (reward_info.reward_t == Common_RewardType.Reward_FC_Gold)
            {
                Util.FindChildRecursive(uigrid.gameObject, "Reward_Gold").SetActive(true);
                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Gold"), "Label_RewardNum").GetComponent<UILabel>().text = reward_info.reward_v1.ToString("N0");
            }

            if ((int)reward_info.reward_t == MyConstants.RewardType.TreasureChest)
            {
                Util.FindChildRecursive(uigrid.gameObject, "Reward_Box").SetActive(true);
                // If the chest id has no box table row, the icon stays empty and the slot shows no
                // sprite.
                string icon = string.Empty;

                TCBoxPrimeInfo tcinfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward_info.reward_v1);
                if (tcinfo != null)
                    icon = tcinfo.icon;
                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Box"), "Sprite_Box").GetComponent<UISprite>().spriteName = icon;
                // The chest count comes from reward_v2, while gem and gold amounts use reward_v1;
                // 1500 shows as "x1,500" under an English culture.
                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Box"), "Label_RewardNum").GetComponent<UILabel>().text = "x" + reward_info.reward_v2.ToString("N0");
            }
        }
        uigrid.Reposition();
    }
    #endregion



    #region ------------------------------ event ------------------------------

    void OnClickClose()

    {

        // Closes the page registered under this GameObject's name.
        PageManager.Instance.ClosePage(gameObject.name);

    }

    #endregion



}
