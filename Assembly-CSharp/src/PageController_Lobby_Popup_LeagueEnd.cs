/*
 * Shows the result of the league season that just ended. Open only records the page count. The
 * display is filled by the SetPageData overload that takes Notice_LastLeagueSeasonInfo. It looks
 * up the finished grade by number and writes its title, icon and ranking labels. It then turns on
 * one reward slot for each gem, gold or chest reward row of that grade and re-lays out the grid.
 * The yellow button closes the popup through PageManager.
 */
using System;



using UnityEngine;

using DLL_Common.Protocol.Lobby;

using DLL_DataTables;

using DLL_DataTables.League;

using DLL_Common.Enums;


using DLL_DataTables.DropContainers;

using Common_RewardType = DLL_Common.Enums.RewardType;



public class PageController_Lobby_Popup_LeagueEnd : PageController

{

    public PageController_Lobby_Popup_LeagueEnd() { }



    protected override void Awake()

    {

        base.Awake();



        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");

        Util.FindChildRecursive(gameObject, "Button_Yellow").GetComponent<UIButton>().onClick.Add(evt_close);

    }



    protected override void Open(int _pageCount)

    {

        PageCount = _pageCount;

    }



    public override void Close()

    {

        base.Close();

    } //close



    #region ------------------------------ page data ------------------------------

    void SetPageData(string _result)

    {

    }    



    void SetPageData(Notice_LastLeagueSeasonInfo _notice)

    {

        // The caption is a format string whose {0} receives the grade number.
        Util.FindChildRecursive(gameObject, "Label_Title_Grade_Up").GetComponent<UILabel>().text = String.Format(Util.GetCaption("lobby_board_end_league_sub"), _notice.lg_grade);



        // The notice's grade number is expected to exist in league_grade, since every following
        // line reads from this match.
        LeagueGrade grade_info = ConfigData.theLeagueTable.league_grade.Find(p => p.grade == _notice.lg_grade);

        // The sprite name is the grade icon with "_b" appended.
        Util.FindChildRecursive(gameObject, "Sprite_Top7").GetComponent<UISprite>().spriteName = grade_info.icon + "_b";

        Util.FindChildRecursive(gameObject, "Label_Condition").GetComponent<UILabel>().text = Util.GetCaption(grade_info.league_name);

        // Both record labels use the league name caption as a format string and insert the ranking
        // into it. A caption with no {0} shows the name alone.
        Util.FindChildRecursive(gameObject, "Label_record").GetComponent<UILabel>().text = string.Format(Util.GetCaption(grade_info.league_name), _notice.ranking);

        Util.FindChildRecursive(gameObject, "Label_record_01").GetComponent<UILabel>().text = string.Format(Util.GetCaption(grade_info.league_name), _notice.ranking);



        UIGrid uigrid = Util.FindChildRecursive(gameObject, "Grid_Reward").GetComponent<UIGrid>();



        // Every slot is hidden first, so only the reward types present for this grade appear after
        // the loop.
        foreach (Transform tr in uigrid.GetChildList())

            tr.gameObject.SetActive(false);



        // grade_info.reward is a key into reward_list idx. Each matching row sets one slot, and a
        // second row of the same type overwrites the first.
        foreach(LeagueReward reward_info in ConfigData.theLeagueTable.reward_list.FindAll(p => p.idx == grade_info.reward))

        {

            if(reward_info.reward_t == Common_RewardType.Reward_FC_Gem)

            {

                Util.FindChildRecursive(uigrid.gameObject, "Reward_Gem").SetActive(true);

                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Gem"), "Label_RewardNum").GetComponent<UILabel>().text = reward_info.reward_v1.ToString("N0");

            }



            if (reward_info.reward_t == Common_RewardType.Reward_FC_Gold)

            {

                Util.FindChildRecursive(uigrid.gameObject, "Reward_Gold").SetActive(true);

                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Gold"), "Label_RewardNum").GetComponent<UILabel>().text = reward_info.reward_v1.ToString("N0");

            }



            if((int)reward_info.reward_t == MyConstants.RewardType.TreasureChest)

            {

                Util.FindChildRecursive(uigrid.gameObject, "Reward_Box").SetActive(true);

                // Stays an empty sprite name when the chest id in reward_v1 has no table entry.
                string icon = string.Empty;

                TCBoxPrimeInfo tcinfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward_info.reward_v1);

                if (tcinfo != null)

                    icon = tcinfo.icon;



                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Box"), "Sprite_Box").GetComponent<UISprite>().spriteName = icon;

                Util.FindChildRecursive(Util.FindChildRecursive(uigrid.gameObject, "Reward_Box"), "Label_RewardNum").GetComponent<UILabel>().text = "x" + reward_info.reward_v2.ToString("N0");

            }

        }



        // Reposition comes after all activation changes, so the grid lays out the final set of
        // slots.
        uigrid.Reposition();

    }    



    void SetDisplay()

    {

    }

    #endregion    



    #region ------------------------------ page message ------------------------------

    public override void PageRefresh(string _name)

    {

    } //PageRefresh

    #endregion    



    #region ------------------------------ event ------------------------------



    void OnClickClose()

    {

        PageManager.Instance.ClosePage(gameObject.name);

    } //OnClickClose    

    #endregion

}
