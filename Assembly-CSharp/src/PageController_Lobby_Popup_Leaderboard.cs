/*
 * Drives the lobby leaderboard popup. It shows one of three panels (fame, top league, other
 * boards) and fills that panel's scroll grid from leaderboard data held in MyUserData. Awake wires
 * five tab buttons to OnClick_WinType. Open and ProcessClickWinType clear the grids, show the
 * chosen panel and the loading indicator, store the tab and ask WebSocketStateLobby for that tab's
 * top list. GetLeaderboardList then hides the loading indicator and hands the tab to SetFame,
 * SetTopLeague or SetOtherLeague, which rebuild the rows, the player's own row and any countdown.
 * The tab field is the shared state: it decides which request goes out and lets repeated clicks on
 * the current tab be ignored.
 */
using System.Collections;
using System.Collections.Generic;
using DLL_Common;
using DLL_Common.Protocol.Lobby;
using UnityEngine;

public class PageController_Lobby_Popup_Leaderboard : PageController {

	/// <summary>
	/// Selects which panel ProcessClickWinType shows. Fame and EndlessPVP both show the fame panel,
	/// League shows the top-league panel, and Other shows the shared panel used by the K.O.,
	/// winning-streak and boss-kill tabs.
	/// </summary>
	private enum LeaderBoardType
	{
		Fame,
		League,
		Other,
		EndlessPVP,
	}

	/// <summary>
	/// Scroll views and grids come in matching sets per panel: top_sv and grid_top under
	/// goTopLeague, other_sv and grid_other under goOtherLeague, fame_sv and grid_fame under
	/// goFame.
	/// </summary>
	private UIScrollView top_sv;
	private UIScrollView other_sv;
	private UIScrollView fame_sv;
	private UIGrid grid_top;
	private UIGrid grid_other;
	private UIGrid grid_fame;
	private GameObject goTopLeague = null;
	private GameObject goOtherLeague = null;
	private GameObject goFame = null;
	private GameObject goLoading = null;

	/// <summary>
	/// Holds the tab whose data was last requested. It is set before each request, so
	/// OnClick_WinType compares clicks against the pending tab even while loading is still shown.
	/// </summary>
	public LeaderBoardTabType tab = LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP;
	private LeaderBoardType boardType = LeaderBoardType.EndlessPVP;
	/// <summary>
	/// toggle1 to toggle5 are, in order, the Bounty, TopLeaguer, K.O., WinningStreak and BossKill
	/// tabs. The Set* methods clear all five and then switch on the one matching the loaded tab.
	/// </summary>
	private UIToggle toggle1 = null;
	private UIToggle toggle2 = null;
	private UIToggle toggle3 = null;
	private UIToggle toggle4 = null;
	private UIToggle toggle5 = null;
	
	/// <summary>
	/// These are the countdown and description labels of the top-league panel. The lbPVP_ labels
	/// below come from the fame panel, and both sets are looked up under the same child names.
	/// </summary>
	private UILabel lbLeagueTime = null;
	private UILabel lbLeagueTimeNum = null;
	private UILabel lbLeagueDesc = null;
	private UILabel lbPVP_Time = null;
	private UILabel lbPVP_TimeNum = null;
	private UILabel lbPVP_Desc = null;

	protected override void Awake()
	{
		base.Awake();
		// All four panels are found by child name, and the other-boards panel is the child named
		// "Strainght". Every later lookup in Awake searches inside these objects, so they must be
		// found first.
		this.goTopLeague = Util.FindChildRecursive(this.gameObject, "TopLeaguer");
		this.goOtherLeague = Util.FindChildRecursive(this.gameObject, "Strainght");
		this.goFame = Util.FindChildRecursive(this.gameObject, "Fame");
		this.goLoading = Util.FindChildRecursive(this.gameObject, "Loading");

		this.top_sv = this.goTopLeague.GetComponentInChildren<UIScrollView>();
		this.other_sv = this.goOtherLeague.GetComponentInChildren<UIScrollView>();
		this.fame_sv = this.goFame.GetComponentInChildren<UIScrollView>();
		this.grid_top = this.goTopLeague.GetComponentInChildren<UIGrid>();
		this.grid_other = this.goOtherLeague.GetComponentInChildren<UIGrid>();
		this.grid_fame = this.goFame.GetComponentInChildren<UIGrid>();
		// Custom sorting makes each Reposition call order rows with Sort_Ranking, so rows can be
		// attached in any order and still appear by ascending ranking.
		this.grid_top.sorting = UIGrid.Sorting.Custom;
		this.grid_top.onCustomSort = new System.Comparison<Transform>(this.Sort_Ranking);
		this.grid_other.sorting = UIGrid.Sorting.Custom;
		this.grid_other.onCustomSort = new System.Comparison<Transform>(this.Sort_Ranking);
		this.grid_fame.sorting = UIGrid.Sorting.Custom;
		this.grid_fame.onCustomSort = new System.Comparison<Transform>(this.Sort_Ranking);

		EventDelegate delegate1 = new EventDelegate(this, "OnClickClose");
		UIButton uIButton_close = Util.FindChildRecursive(gameObject , "Button_Close").GetComponent<UIButton>();
		uIButton_close.onClick.Add(delegate1);

		// Each tab button passes its own child name as the string argument to OnClick_WinType.
		// Those strings must match the names compared there exactly, or the click does nothing.
		delegate1 = new EventDelegate(this, "OnClick_WinType");
		delegate1.parameters[0].value = "Toggle_Bounty";
		Util.FindChildRecursive(gameObject, "Toggle_Bounty").GetComponent<UIButton>().onClick.Add(delegate1);
		this.toggle1 = Util.FindChildRecursive(gameObject, "Toggle_Bounty").GetComponent<UIToggle>();


		delegate1 = new EventDelegate(this, "OnClick_WinType");
		delegate1.parameters[0].value = "Toggle_TopLeaguer";
		Util.FindChildRecursive(gameObject, "Toggle_TopLeaguer").GetComponent<UIButton>().onClick.Add(delegate1);
		this.toggle2 = Util.FindChildRecursive(gameObject, "Toggle_TopLeaguer").GetComponent<UIToggle>();

		delegate1 = new EventDelegate(this, "OnClick_WinType");
		delegate1.parameters[0].value = "Toggle_K.O.";
		Util.FindChildRecursive(gameObject, "Toggle_K.O.").GetComponent<UIButton>().onClick.Add(delegate1);
		this.toggle3 = Util.FindChildRecursive(gameObject, "Toggle_K.O.").GetComponent<UIToggle>();

		delegate1 = new EventDelegate(this, "OnClick_WinType");
		delegate1.parameters[0].value = "Toggle_WinningStreak";
		Util.FindChildRecursive(gameObject, "Toggle_WinningStreak").GetComponent<UIButton>().onClick.Add(delegate1);
		this.toggle4 = Util.FindChildRecursive(gameObject, "Toggle_WinningStreak").GetComponent<UIToggle>();

		delegate1 = new EventDelegate(this, "OnClick_WinType");
		delegate1.parameters[0].value = "Toggle_BossKill";
		Util.FindChildRecursive(gameObject, "Toggle_BossKill").GetComponent<UIButton>().onClick.Add(delegate1);
		this.toggle5 = Util.FindChildRecursive(gameObject, "Toggle_BossKill").GetComponent<UIToggle>();

		// Label lookups search only inside their own panel, so the identically named labels of the
		// league and fame panels do not clash.
		this.lbLeagueTime = Util.FindChildRecursive(goTopLeague , "Label_Time").GetComponent<UILabel>();
		this.lbLeagueTimeNum = Util.FindChildRecursive(goTopLeague , "Label_Time_Num").GetComponent<UILabel>();
		this.lbLeagueDesc = Util.FindChildRecursive(goTopLeague , "Label_Description").GetComponent<UILabel>();

		this.lbPVP_Time = Util.FindChildRecursive(goFame , "Label_Time").GetComponent<UILabel>();
		this.lbPVP_TimeNum = Util.FindChildRecursive(goFame , "Label_Time_Num").GetComponent<UILabel>();
		this.lbPVP_Desc = Util.FindChildRecursive(goFame , "Label_Description").GetComponent<UILabel>();

		delegate1 = new EventDelegate(this, "OnClickLeaderboardReward");
		Util.FindChildRecursive(goTopLeague , "Button_Reward").GetComponent<UIButton>().onClick.Add(delegate1);

		delegate1 = new EventDelegate(this, "OnClickPVPReward");
		Util.FindChildRecursive(goFame , "Button_Reward").GetComponent<UIButton>().onClick.Add(delegate1);

		this.tab = LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP;
	}

	/// <summary>
	/// Opens the popup on the endless PVP tab, whatever tab was shown when it was last closed. Old
	/// rows are cleared before the fame panel is shown and a new request is sent.
	/// </summary>
	protected override void Open(int _pageCount)
	{
		this.PageCount = _pageCount;

		this.RemoveGridItem();

		this.goTopLeague.SetActive(false);
		this.goOtherLeague.SetActive(false);
		this.goFame.SetActive(true);

		this.tab = LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP;
		this.toggle1.Set(true, true);
		// The loading indicator stays visible until GetLeaderboardList runs for the requested tab.
		goLoading.SetActive(true);
		WebSocketStateLobby.Instance.Request_LeaderBoards_TopList(this.tab);
	}

	public override void Close()
	{
		// Resets the tab and toggles to the endless PVP default and destroys all rows, so a
		// reopened popup starts without stale entries.
		base.Close();

		this.tab = LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP;
		this.toggle1.Set(true, true);
		this.toggle2.Set(false, true);
		this.toggle3.Set(false, true);
		this.toggle4.Set(false, true);
		this.toggle5.Set(false, true);

		RemoveGridItem();
	}

	private void SetPageData(string _result)
	{

	}

	public override void PageRefresh(string _name)
	{
	}

	/////////////////////////////////////////////////////
	//	Click
	/////////////////////////////////////////////////////

	void OnClickClose()
	{
		PageManager.Instance.ClosePage(this.gameObject.name);
	}

	/// <summary>
	/// Both reward buttons open the same reward popup. Only the reward type stored on PageManager
	/// before opening tells it which rewards to show.
	/// </summary>
	void OnClickLeaderboardReward()
	{
		PageManager.Instance.Leaderboard_RewardType = LeaderBoardRewardType.Reward_League;
		PageManager.Instance.OpenPage("Popup_Leaderboard_Reward", string.Empty, null);
	}

	void OnClickPVPReward()
	{
		PageManager.Instance.Leaderboard_RewardType = LeaderBoardRewardType.Reward_PVP;
		PageManager.Instance.OpenPage("Popup_Leaderboard_Reward", string.Empty, null);
	}
	
	/// <summary>
	/// Each branch skips the call when the clicked tab is already current, which avoids a second
	/// request and rebuild; for example, clicking K.O. twice sends one request. The Bounty toggle
	/// maps to the endless PVP board.
	/// </summary>
	void OnClick_WinType(string _name)
	{
		if(_name.Equals("Toggle_Bounty"))
		{
			if(this.tab != LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP)
				this.ProcessClickWinType(LeaderBoardType.EndlessPVP, LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP);
		}

		if(_name.Equals("Toggle_TopLeaguer"))
		{
			if(this.tab != LeaderBoardTabType.LEADER_BOARD_LEAGUE)
				this.ProcessClickWinType(LeaderBoardType.League, LeaderBoardTabType.LEADER_BOARD_LEAGUE);
		}
		
		if(_name.Equals("Toggle_BossKill"))
		{
			if(this.tab != LeaderBoardTabType.LEADER_BOARD_BOSS_SHOOT)
				this.ProcessClickWinType(LeaderBoardType.Other, LeaderBoardTabType.LEADER_BOARD_BOSS_SHOOT);
		}
		
		if(_name.Equals("Toggle_K.O."))
		{
			if(this.tab != LeaderBoardTabType.LEADER_BOARD_SEASON_KOWINS)
				this.ProcessClickWinType(LeaderBoardType.Other, LeaderBoardTabType.LEADER_BOARD_SEASON_KOWINS);
		}
		
		if(_name.Equals("Toggle_WinningStreak"))
		{		
			if(this.tab != LeaderBoardTabType.LEADER_BOARD_SEASON_BESTSTREAKWINS)
				this.ProcessClickWinType(LeaderBoardType.Other, LeaderBoardTabType.LEADER_BOARD_SEASON_BESTSTREAKWINS);
		}
	}

	/// <summary>
	/// Order matters here. Old rows are removed and every panel is hidden before the chosen one is
	/// shown, and tab is stored before the request so the request and later click guards both use
	/// the new value.
	/// </summary>
	private void ProcessClickWinType(LeaderBoardType _type, LeaderBoardTabType _tab)
	{
		this.RemoveGridItem();
		
		this.goTopLeague.SetActive(false);
		this.goOtherLeague.SetActive(false);
		this.goFame.SetActive(false);
		
		this.tab = _tab;
		switch(_type)
		{
		case LeaderBoardType.Fame:
			this.goFame.SetActive(true);
			break;
		case LeaderBoardType.League:
			this.goTopLeague.SetActive(true);
			break;
		case LeaderBoardType.Other:
			this.goOtherLeague.SetActive(true);
			break;
		case LeaderBoardType.EndlessPVP:
			this.goFame.SetActive(true);
			break;
		default:
			break;
		}

		goLoading.SetActive(true);
		WebSocketStateLobby.Instance.Request_LeaderBoards_TopList(this.tab);
	}
		
	/// <summary>
	/// Only LEADER_BOARD_LEAGUE and LEADER_BOARD_ENDLESS_PVP have panels of their own. Every other
	/// tab value goes to SetOtherLeague, including values that have no case there.
	/// </summary>
	private void GetLeaderboardList(LeaderBoardTabType _tab)
	{
		goLoading.SetActive(false);

		if(_tab == LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP)
		{
			SetFame(_tab);
		}
		else if(_tab == LeaderBoardTabType.LEADER_BOARD_LEAGUE) 
		{
			SetTopLeague(_tab);
		}
		else 
		{
			SetOtherLeague(_tab);
		}
	}

	/// <summary>
	/// Builds the endless PVP panel from MyUserData.instance.srvLeaderBoard_EndlessPVP; the _tab
	/// argument itself is not read.
	/// </summary>
	private void SetFame(LeaderBoardTabType _tab)
	{
		// Clearing all five toggles before setting toggle1 leaves exactly one tab marked,
		// whichever tab was marked before.
		this.toggle1.Set(false, true);
		this.toggle2.Set(false, true);
		this.toggle3.Set(false, true);
		this.toggle4.Set(false, true);
		this.toggle5.Set(false, true);
			
		this.toggle1.Set(true, true);

		// The NONE and NOT_REWARDED states both show the caption text instead of a countdown. Any
		// other state leaves the label visibility as it was.
		if(MyUserData.instance.srvLeaderBoard_EndlessPVP.endlessPvp.state == Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_NONE)
		{
			lbPVP_Time.gameObject.SetActive(false);
			lbPVP_TimeNum.gameObject.SetActive(false);
			lbPVP_Desc.gameObject.SetActive(true);

			lbPVP_Desc.text = Util.GetCaption("lobby_leaderboard_sub");
		}

		if(MyUserData.instance.srvLeaderBoard_EndlessPVP.endlessPvp.state == Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_NOT_REWARDED)
		{
			lbPVP_Time.gameObject.SetActive(false);
			lbPVP_TimeNum.gameObject.SetActive(false);
			lbPVP_Desc.gameObject.SetActive(true);

			lbPVP_Desc.text = Util.GetCaption("lobby_leaderboard_sub");
		}

		if(MyUserData.instance.srvLeaderBoard_EndlessPVP.endlessPvp.state == Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_IN_PROGRESS)
		{
			lbPVP_Time.gameObject.SetActive(true);
			lbPVP_TimeNum.gameObject.SetActive(true);
			lbPVP_Desc.gameObject.SetActive(false);

			// Remaining seconds are the server's remainSec minus the game time elapsed since the
			// data's time stamp. For example, remainSec 3600 with time 100 and current game time
			// 160 gives 3540.
			lbPVP_TimeNum.text = Util.GetStringTimerUnit_Day(MyUserData.instance.srvLeaderBoard_EndlessPVP.endlessPvp.remainSec - (GameManager.GametimeSinceStartup - (int)MyUserData.instance.srvLeaderBoard_EndlessPVP.time));

			// Stopping the timer by name first keeps a single PVPEnd_Timer running when the board
			// is rebuilt while a countdown is already active.
			this.StopCoroutine("PVPEnd_Timer");
			this.StartCoroutine("PVPEnd_Timer");
		}
			
		foreach(LeaderBoardRankNode node in MyUserData.instance.srvLeaderBoard_EndlessPVP.ranklist)
		{
			// Each rank node gets a fresh row instance attached under the grid. Toggling the row
			// inactive and then active makes its enable handlers run after SetNode has filled it.
			GameObject goUser = ObjectLoader.Instance.MakeGO("LobbyItem/Popup_Leaderboard_User");
			Util.AttachTransform(goUser , this.grid_fame.transform);
			LeaderboardUserController control = goUser.GetComponent<LeaderboardUserController>();
			control.SetNode(node, MyUserData.instance.srvLeaderBoard_EndlessPVP.tab);
			goUser.SetActive(false);
			goUser.SetActive(true);
		}
		
		// Reposition applies Sort_Ranking to the newly attached rows.
		this.grid_fame.Reposition();
		this.grid_fame.enabled = true;
		
		// An empty rank list shows the Empty_Strainght placeholder inside the fame panel.
		if(MyUserData.instance.srvLeaderBoard_EndlessPVP.ranklist.Count < 1)
		{
			Util.FindChildRecursive(goFame ,"Empty_Strainght").SetActive(true);
		}
		else
		{
			Util.FindChildRecursive(goFame ,"Empty_Strainght").SetActive(false);
		}

		// A positive uid means the player has an entry of their own. The "me" row gets a
		// LeaderboardUserController added on first use; without an entry, the Me_Empty_other
		// placeholder is shown instead.
		if(MyUserData.instance.srvLeaderBoard_EndlessPVP.myRank.uid > 0)
		{
			Util.FindChildRecursive(goFame ,"Me_Empty_other").SetActive(false);

			GameObject me = Util.FindChildRecursive(goFame ,"me");
			LeaderboardUserController control = me.GetComponent<LeaderboardUserController>();
			if(control == null)
			{
				control = me.AddComponent<LeaderboardUserController>();
			}
			control.SetNode(MyUserData.instance.srvLeaderBoard_EndlessPVP.myRank, MyUserData.instance.srvLeaderBoard_EndlessPVP.tab);
		}
		else
		{
			Util.FindChildRecursive(goFame ,"Me_Empty_other").SetActive(true);
		}

		// ResetPosition returns the view to its start, so a new list does not open at the old
		// scroll offset.
		this.fame_sv.ResetPosition();
	}

	/// <summary>
	/// Follows the same steps as SetFame for the league board. It reads
	/// MyUserData.instance.srvLeaderBoard_League and uses the top-league panel's labels,
	/// placeholders and LeagueEnd_Timer.
	/// </summary>
	private void SetTopLeague(LeaderBoardTabType _tab)
	{
		this.toggle1.Set(false, true);
		this.toggle2.Set(false, true);
		this.toggle3.Set(false, true);
		this.toggle4.Set(false, true);
		this.toggle5.Set(false, true);
		
		this.toggle2.Set(true, true);

		if(MyUserData.instance.srvLeaderBoard_League.league.state == Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_NONE)
		{
			lbLeagueTime.gameObject.SetActive(false);
			lbLeagueTimeNum.gameObject.SetActive(false);
			lbLeagueDesc.gameObject.SetActive(true);
			
			lbLeagueDesc.text = Util.GetCaption("lobby_leaderboard_sub");
		}
		
		if(MyUserData.instance.srvLeaderBoard_League.league.state == Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_NOT_REWARDED)
		{
			lbLeagueTime.gameObject.SetActive(false);
			lbLeagueTimeNum.gameObject.SetActive(false);
			lbLeagueDesc.gameObject.SetActive(true);
			
			lbLeagueDesc.text = Util.GetCaption("lobby_leaderboard_sub");
		}
		
		if(MyUserData.instance.srvLeaderBoard_League.league.state == Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_IN_PROGRESS)
		{
			lbLeagueTime.gameObject.SetActive(true);
			lbLeagueTimeNum.gameObject.SetActive(true);
			lbLeagueDesc.gameObject.SetActive(false);
			
			lbLeagueTimeNum.text = Util.GetStringTimerUnit_Day(MyUserData.instance.srvLeaderBoard_League.league.remainSec - (GameManager.GametimeSinceStartup - (int)MyUserData.instance.srvLeaderBoard_League.time));

			this.StopCoroutine("LeagueEnd_Timer");
			this.StartCoroutine("LeagueEnd_Timer");
		}
		
		foreach(LeaderBoardRankNode node in MyUserData.instance.srvLeaderBoard_League.ranklist)
		{
			GameObject goUser = ObjectLoader.Instance.MakeGO("LobbyItem/Popup_Leaderboard_User");
			Util.AttachTransform(goUser , this.grid_top.transform);
			LeaderboardUserController control = goUser.GetComponent<LeaderboardUserController>();
			control.SetNode(node, MyUserData.instance.srvLeaderBoard_League.tab);
			goUser.SetActive(false);
			goUser.SetActive(true);
		}
		
		this.grid_top.Reposition();
		this.grid_top.enabled = true;
		
		if(MyUserData.instance.srvLeaderBoard_League.ranklist.Count < 1)
		{
			Util.FindChildRecursive(goTopLeague ,"Empty_TopLeaguer").SetActive(true);
		}
		else
		{
			Util.FindChildRecursive(goTopLeague ,"Empty_TopLeaguer").SetActive(false);
		}

		// In this panel the empty-player placeholder is named Me_Empty, not Me_Empty_other as in
		// the fame and other panels.
		if(MyUserData.instance.srvLeaderBoard_League.myRank.uid > 0)
		{
			Util.FindChildRecursive(goTopLeague ,"Me_Empty").SetActive(false);
			GameObject me = Util.FindChildRecursive(goTopLeague ,"me");
			LeaderboardUserController control = me.GetComponent<LeaderboardUserController>();
			if(control == null)
			{
				control = me.AddComponent<LeaderboardUserController>();
			}
			control.SetNode(MyUserData.instance.srvLeaderBoard_League.myRank, MyUserData.instance.srvLeaderBoard_League.tab);
		}
		else
		{
			Util.FindChildRecursive(goTopLeague ,"Me_Empty").SetActive(true);
		}
		
		this.top_sv.ResetPosition();
	}				

	/// <summary>
	/// Recomputes the remaining time from the live game clock every second rather than counting
	/// down a local value, so a long frame or a refreshed time stamp does not leave the display
	/// behind. If the first result is already zero or less, the loop is skipped and the countdown
	/// label is hidden at once.
	/// </summary>
	private IEnumerator LeagueEnd_Timer()
	{
		long remain_sec = MyUserData.instance.srvLeaderBoard_League.league.remainSec - (GameManager.GametimeSinceStartup - (int)MyUserData.instance.srvLeaderBoard_League.time);
		while(remain_sec > 0)
		{
			this.lbLeagueTimeNum.text = Util.GetStringTimerUnit_Day(remain_sec);
			yield return Util.GetWaitForSeconds(1f);
			remain_sec = MyUserData.instance.srvLeaderBoard_League.league.remainSec - (GameManager.GametimeSinceStartup - (int)MyUserData.instance.srvLeaderBoard_League.time);
		}
		
		// After expiry only the Label_Time caption is hidden; the number label stays active with
		// empty text.
		this.lbLeagueTime.gameObject.SetActive(false);
		this.lbLeagueTimeNum.text = string.Empty;
	}			

	/// <summary>
	/// Works like LeagueEnd_Timer for the endless PVP board, using that board's own time stamp and
	/// the fame panel's labels.
	/// </summary>
	private IEnumerator PVPEnd_Timer()
	{
		long remain_sec = MyUserData.instance.srvLeaderBoard_EndlessPVP.endlessPvp.remainSec - (GameManager.GametimeSinceStartup - (int)MyUserData.instance.srvLeaderBoard_EndlessPVP.time);
		while(remain_sec > 0)
		{
			this.lbPVP_TimeNum.text = Util.GetStringTimerUnit_Day(remain_sec);
			yield return Util.GetWaitForSeconds(1f);
			remain_sec = MyUserData.instance.srvLeaderBoard_EndlessPVP.endlessPvp.remainSec - (GameManager.GametimeSinceStartup - (int)MyUserData.instance.srvLeaderBoard_EndlessPVP.time);
		}
		
		this.lbPVP_Time.gameObject.SetActive(false);
		this.lbPVP_TimeNum.text = string.Empty;
	}			

	/// <summary>
	/// Serves the K.O., best-streak and boss-kill tabs, which share one panel and grid. The switch
	/// picks both the toggle to mark and the MyUserData list to read.
	/// </summary>
	private void SetOtherLeague(LeaderBoardTabType _tab)
	{
		this.toggle1.Set(false, true);
		this.toggle2.Set(false, true);
		this.toggle3.Set(false, true);
		this.toggle4.Set(false, true);
		this.toggle5.Set(false, true);
		
		LeaderBoard _list = null;

		switch(_tab)
		{
		case LeaderBoardTabType.LEADER_BOARD_SEASON_KOWINS:
			this.toggle3.Set(true, true);
			_list = MyUserData.instance.srvLeaderBoard_KOWins;
			break;
		case LeaderBoardTabType.LEADER_BOARD_SEASON_BESTSTREAKWINS:
			this.toggle4.Set(true, true);
			_list = MyUserData.instance.srvLeaderBoard_StraightWins;
			break;
		case LeaderBoardTabType.LEADER_BOARD_BOSS_SHOOT:
			this.toggle5.Set(true, true);
			_list = MyUserData.instance.srvLeaderBoard_BossKill;
			break;
		}

		// A tab with no case above leaves all toggles cleared and the panel empty, since nothing
		// is built.
		if(_list == null)
			return;
		
		foreach(LeaderBoardRankNode node in _list.ranklist)
		{
			GameObject goUser = ObjectLoader.Instance.MakeGO("LobbyItem/Popup_Leaderboard_User");
			Util.AttachTransform(goUser , this.grid_other.transform);
			LeaderboardUserController control = goUser.GetComponent<LeaderboardUserController>();
			control.SetNode(node, _list.tab);
			goUser.SetActive(false);
			goUser.SetActive(true);

		}
		
		this.grid_other.Reposition();
		this.grid_other.enabled = true;

		// Unlike in the fame and league panels, the "me" row is shown or hidden here, and the
		// check below uses myRank.ranking rather than uid.
		GameObject me_ = Util.FindChildRecursive(goOtherLeague ,"me");
		LeaderboardUserController control_ = me_.GetComponent<LeaderboardUserController>();
		if(control_ == null)
		{
			control_ = me_.AddComponent<LeaderboardUserController>();
		}

		if(_list.ranklist.Count < 1)
		{
			Util.FindChildRecursive(goOtherLeague ,"Empty_Strainght").SetActive(true);
		}
		else
		{
			Util.FindChildRecursive(goOtherLeague ,"Empty_Strainght").SetActive(false);
		}

		if(_list.myRank.ranking > 0)
		{
			me_.SetActive(true);
			Util.FindChildRecursive(goOtherLeague ,"Me_Empty_other").SetActive(false);
			control_.SetNode(_list.myRank, _list.tab);			
		}
		else
		{
			me_.SetActive(false);
			Util.FindChildRecursive(goOtherLeague ,"Me_Empty_other").SetActive(true);
		}
		
		this.other_sv.ResetPosition();
	}

	/// <summary>
	/// Detaches every row from all three grids and returns it to ObjectLoader, whichever panel is
	/// visible. Open, Close and ProcessClickWinType call it before any new rows are built.
	/// </summary>
	private void RemoveGridItem()
	{
		foreach(Transform t in this.grid_fame.GetChildList())
		{
			this.grid_fame.RemoveChild(t);
			ObjectLoader.Instance.Unload(t.gameObject);
		}
		foreach(Transform t in this.grid_top.GetChildList())
		{
			this.grid_top.RemoveChild(t);
			ObjectLoader.Instance.Unload(t.gameObject);
		}
		foreach(Transform t in this.grid_other.GetChildList())
		{
			this.grid_other.RemoveChild(t);
			ObjectLoader.Instance.Unload(t.gameObject);
		}		
	}

	/// <summary>
	/// Orders rows by ascending ranking, read from each row's LeaderboardUserController. Rankings 3
	/// and 7 return -1, so rank 3 is placed first; equal rankings return 0.
	/// </summary>
	public int Sort_Ranking(Transform a, Transform b)
	{
		if(a.GetComponent<LeaderboardUserController>().ranking == b.GetComponent<LeaderboardUserController>().ranking)
			return 0;

		if(a.GetComponent<LeaderboardUserController>().ranking > b.GetComponent<LeaderboardUserController>().ranking)
			return 1;

		if(a.GetComponent<LeaderboardUserController>().ranking < b.GetComponent<LeaderboardUserController>().ranking)
			return -1;

		return 0;
	}
}
