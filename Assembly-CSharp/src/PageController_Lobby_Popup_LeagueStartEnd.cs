/*
 * Combined popup for a season's end and the next season's start, built from one
 * Notice_LastLeagueSeasonInfo. SetPageData takes the finished grade by number and lists its gem,
 * chest and CP rewards. It then finds the new grade whose bounty range holds the current points
 * and shows that grade along with the change in points. All widgets are reached through a
 * UtilComponent found in Awake, which must be initialised before any lookup.
 */
using System.Collections.Generic;

using DLL_Common.Protocol.Lobby;

using DLL_DataTables;

using DLL_Common.Enums;

using UnityEngine;

using DLL_DataTables.League;

using DLL_Common.UserAssets;

using DLL_DataTables.DropContainers;

using Common_RewardType = DLL_Common.Enums.RewardType;



public class PageController_Lobby_Popup_LeagueStartEnd : PageController
{
    /// <summary>
    /// Child lookup helper used by Awake and SetPageData; it is assigned in Awake.
    /// </summary>
    UtilComponent comp;

    public PageController_Lobby_Popup_LeagueStartEnd() { }

    protected override void Awake()
    {
        base.Awake();

        // InitComponent has to run before the GetButton, GetLabel and GetSprite calls, all of
        // which go through comp.
        comp = GetComponentInChildren<UtilComponent>();
        comp.InitComponent();
        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");
        comp.GetButton("Button_Close").onClick.Add(evt_close);
        // The close and yellow buttons share one delegate, so either one closes the page.
        comp.GetButton("Button_Yellow").onClick.Add(evt_close);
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
        LeagueGrade end_grade_info = ConfigData.theLeagueTable.league_grade.Find(p => p.grade == _notice.lg_grade);

        List<LeagueReward> reward_list = ConfigData.theLeagueTable.reward_list.FindAll(p => p.idx == end_grade_info.reward);



        // Both bounds are inclusive, and Find returns the first matching grade. With ranges 0–999
        // and 1000–1999, a score of 1000 picks the second.
        LeagueGrade start_grade_info = ConfigData.theLeagueTable.league_grade.Find(p => p.min_btpt <= _notice.cur_btpt && _notice.cur_btpt <= p.max_btpt);



        // 시즌 종료 리그 정보 표시
        comp.GetLabel("Label_Grade").text = Util.GetCaption(end_grade_info.league_name);
        comp.GetSprite("Sprite_Icon_League").spriteName = string.Format("{0}_b", end_grade_info.icon);

        comp.GetLabel("Label_Bounty_Num").text = _notice.lg_btpt.ToString();
        comp.GetLabel("Label_Rank_Num").text = string.Format(Util.GetCaption("lobby_board_end_league_rank"), _notice.ranking);



        // 보상 정보 표시
        foreach (var reward in reward_list)

        {

            // Each reward label is written only when a matching row exists. A missing reward type
            // leaves that label's earlier text in place.
            if (reward.reward_t == Common_RewardType.Reward_FC_Gem)
                comp.GetLabel("Label_Reward_1").text = reward.reward_v1.ToString("N0");

            // A chest row's reward_v1 is a chest id, looked up in the chest table for its icon and
            // name caption.
            if ((int)reward.reward_t == MyConstants.RewardType.TreasureChest)
            {
                TCBoxPrimeInfo reward_tcbox = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward.reward_v1);
                comp.GetSprite("Sprite_Reward_2").spriteName = reward_tcbox.icon;
                comp.GetLabel("Label_Reward_2").text = Util.GetCaption(reward_tcbox.name);
            }

            if (reward.reward_t == Common_RewardType.Reward_FC_CP)
                comp.GetLabel("Label_Reward_3").text = reward.reward_v1.ToString("N0");
        }     



        // 신규 리그 정보 표시
        comp.GetLabel("Label_Next_Grade_Start").text = string.Format(Util.GetCaption("caption_rank_start_desc"), Util.GetCaption(start_grade_info.league_name));
        comp.GetSprite("Sprite_Icon_League_Next").spriteName = string.Format("{0}_b", start_grade_info.icon);

        comp.GetLabel("Label_Bounty_Next").text = _notice.cur_btpt.ToString();
        // The balance is current points minus season-end points, in brackets: 1200 after 1500
        // shows "(-300)". A gain shows no plus sign.
        comp.GetLabel("Label_Bounty_Balance_Value").text = string.Format("({0})", _notice.cur_btpt - _notice.lg_btpt);
    }

    #endregion



    #region ------------------------------ page message ------------------------------

    public override void PageRefresh(string _name)

    {

    }

    #endregion



    #region ------------------------------ event ------------------------------

    void OnClickClose()
    {
        PageManager.Instance.ClosePage(gameObject.name);
    }

    #endregion

}
