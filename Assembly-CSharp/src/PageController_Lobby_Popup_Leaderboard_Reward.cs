/*
 * Fills a leaderboard reward popup from config tables, in one of two layouts chosen when the page
 * opens. Open reads the reward kind held by PageManager and calls either SetDisplay or
 * SetPVPDisplay. SetDisplay walks league grades and writes gem, chest and CP rewards into the rows
 * of "Grid". SetPVPDisplay writes endless PvP rank and tier rewards into the rows of "Gridpvp".
 * Each layout shows its own grid and hides the other, so reopening with the other kind switches
 * views. Treasure chest rewards get their sprite from the chest table, looked up by reward_v1.
 */
using UnityEngine;

using DLL_DataTables.League;

using DLL_DataTables;

using DLL_Common;

using DLL_DataTables.EndlessPvp;

using DLL_DataTables.DropContainers;

using Common_RewardType = DLL_Common.Enums.RewardType;



public class PageController_Lobby_Popup_Leaderboard_Reward : PageController

{

    public PageController_Lobby_Popup_Leaderboard_Reward() { }

    protected override void Awake()

    {

        base.Awake();



        // EventDelegate binds by method name, so renaming OnClickClose detaches the close button
        // without any compile error.
        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");

        Util.FindChildRecursive(gameObject, "Button_Close").GetComponent<UIButton>().onClick.Add(evt_close);

    }



    protected override void Open(int _pageCount)

    {

        PageCount = _pageCount;

        // The reward kind must be set on PageManager before the page opens. Any value other than
        // the two handled refreshes nothing, and the popup keeps whatever it showed last.
        if(PageManager.Instance.Leaderboard_RewardType == LeaderBoardRewardType.Reward_League)

        {

            SetDisplay();

        }

        else if(PageManager.Instance.Leaderboard_RewardType == LeaderBoardRewardType.Reward_PVP)

        {

            SetPVPDisplay();

        }

    }



    public override void Close()

    {

        base.Close();

    }



    void SetDisplay()

    {

        Util.FindChildRecursive(gameObject, "Label_Description").gameObject.SetActive(true);

        Util.FindChildRecursive(gameObject, "Grid").gameObject.SetActive(true);

        Util.FindChildRecursive(gameObject, "Gridpvp").gameObject.SetActive(false);

        // Rows run in reverse grade order: the row index is child count minus grade. With 7 rows,
        // grade 7 fills child 0 and grade 1 fills child 6, so each grade must lie between 1 and
        // the child count.
        GameObject go = Util.FindChildRecursive(gameObject, "Grid");

        Transform trParent = go.transform;

        int size = trParent.childCount;



        foreach(LeagueGrade grade in ConfigData.theLeagueTable.league_grade)

        {

            // The chest slot is hidden first and only shown again when the grade has a chest or CP
            // reward, so grades with neither show no box.
            GameObject goRewardBox = Util.FindChildRecursive(trParent.GetChild(size - grade.grade), "Reward_Box").gameObject;

            goRewardBox.SetActive(false);



            // A grade's reward field is a key into reward_list idx, and several rows can share
            // that key, one per reward type.
            foreach(LeagueReward reward in ConfigData.theLeagueTable.reward_list.FindAll(p => p.idx == grade.reward))

            {

                if (reward.reward_t == Common_RewardType.Reward_FC_Gem)

                    Util.FindChildRecursive(trParent.GetChild(size - grade.grade), "Label_RewardGemNum").GetComponent<UILabel>().text = reward.reward_v1.ToString("N0");



                if ((int)reward.reward_t == MyConstants.RewardType.TreasureChest)

                {

                    // Used as the sprite name when no chest entry matches reward_v1.
                    string icon = "-";



                    TCBoxPrimeInfo tcPrimeInfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward.reward_v1);

                    if (tcPrimeInfo != null)

                        icon = tcPrimeInfo.icon;



                    goRewardBox.SetActive(true);

                    Util.FindChildRecursive(goRewardBox, "Sprite_Box").GetComponent<UISprite>().spriteName = icon;

                    // reward_v2 is the chest count, shown as "x" followed by the number, e.g.
                    // "x3".
                    Util.FindChildRecursive(goRewardBox, "Label_RewardBoxNum").GetComponent<UILabel>().text = "x" + reward.reward_v2.ToString();

                }



                if (reward.reward_t == Common_RewardType.Reward_FC_CP)

                {

                    // CP amounts go into the same count label the chest uses. When a grade has
                    // both, whichever row comes later in reward_list sets the text.
                    Util.FindChildRecursive(trParent.GetChild(size - grade.grade), "Label_RewardBoxNum").GetComponent<UILabel>().text = reward.reward_v1.ToString("N0");

                    goRewardBox.SetActive(true);

                }

            }

        }

    }



    void SetPVPDisplay()

    {

        Util.FindChildRecursive(gameObject, "Label_Description").gameObject.SetActive(false);

        Util.FindChildRecursive(gameObject, "Grid").gameObject.SetActive(false);

        Util.FindChildRecursive(gameObject, "Gridpvp").gameObject.SetActive(true);

        GameObject go = Util.FindChildRecursive(gameObject, "Gridpvp");

        Transform trParent = go.transform;

        int size = trParent.childCount;



        // Only ranks 1 and 2 are written here, into the first and second rows of the grid. Rows
        // with any other rank are skipped.
        foreach (EndlessPvpRankReward reward in ConfigData.theEndlessPvpTable.rank_reward_list)

        {

            if(reward.rank == 1)

            {

                if (reward.reward_t == Common_RewardType.Reward_FC_CP)

                {

                    GameObject gores = Util.FindChildRecursive(trParent.GetChild(0), "Reward_CP").gameObject;

                    Util.FindChildRecursive(gores, "Label_RewardCPNum").GetComponent<UILabel>().text = reward.reward_v1.ToString("N0");

                }

                else if ((int)reward.reward_t == MyConstants.RewardType.TreasureChest)

                {

                    // Unlike SetDisplay, chest slots here are only switched on, never hidden
                    // first. A row's box therefore keeps its prefab state unless a chest reward
                    // reaches it.
                    GameObject goRewardBox = Util.FindChildRecursive(trParent.GetChild(0), "Reward_Box").gameObject;

                    string icon = "-";



                    TCBoxPrimeInfo tcPrimeInfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward.reward_v1);

                    if (tcPrimeInfo != null)

                        icon = tcPrimeInfo.icon;



                    goRewardBox.SetActive(true);

                    Util.FindChildRecursive(goRewardBox, "Sprite_Box").GetComponent<UISprite>().spriteName = icon;

                    Util.FindChildRecursive(goRewardBox, "Label_RewardBoxNum").GetComponent<UILabel>().text = "x" + reward.reward_v2.ToString();

                }

            }

            else if(reward.rank == 2)

            {

                if (reward.reward_t == Common_RewardType.Reward_FC_CP)

                {

                    GameObject gores = Util.FindChildRecursive(trParent.GetChild(1), "Reward_CP").gameObject;

                    Util.FindChildRecursive(gores, "Label_RewardCPNum").GetComponent<UILabel>().text = reward.reward_v1.ToString("N0");

                }

                else if ((int)reward.reward_t == MyConstants.RewardType.TreasureChest)

                {

                    GameObject goRewardBox = Util.FindChildRecursive(trParent.GetChild(1), "Reward_Box").gameObject;

                    string icon = "-";



                    TCBoxPrimeInfo tcPrimeInfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward.reward_v1);

                    if (tcPrimeInfo != null)

                        icon = tcPrimeInfo.icon;



                    goRewardBox.SetActive(true);

                    Util.FindChildRecursive(goRewardBox, "Sprite_Box").GetComponent<UISprite>().spriteName = icon;

                    Util.FindChildRecursive(goRewardBox, "Label_RewardBoxNum").GetComponent<UILabel>().text = "x" + reward.reward_v2.ToString();

                }

            }

        }



        // Tier rewards map to rows the same reversed way as league grades (child count minus idx).
        // This loop runs after the rank loop, so an idx that lands on child 0 or 1 overwrites what
        // ranks 1 and 2 wrote to the same labels.
        foreach (EndlessPvpReward reward in ConfigData.theEndlessPvpTable.reward_list)

        {

            if (reward.reward_t == Common_RewardType.Reward_FC_CP)

                Util.FindChildRecursive(trParent.GetChild(size - reward.idx), "Label_RewardCPNum").GetComponent<UILabel>().text = reward.reward_v1.ToString("N0");



            if ((int)reward.reward_t == MyConstants.RewardType.TreasureChest)

            {

                GameObject goRewardBox = Util.FindChildRecursive(trParent.GetChild(size - reward.idx), "Reward_Box").gameObject;

                string icon = "-";



                TCBoxPrimeInfo tcPrimeInfo = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == reward.reward_v1);

                if (tcPrimeInfo != null)

                    icon = tcPrimeInfo.icon;



                goRewardBox.SetActive(true);

                Util.FindChildRecursive(goRewardBox, "Sprite_Box").GetComponent<UISprite>().spriteName = icon;

                Util.FindChildRecursive(goRewardBox, "Label_RewardBoxNum").GetComponent<UILabel>().text = "x" + reward.reward_v2.ToString();

            }



            // For the idx 1 row, which is the last child, the CP block's world x is set to 0 while
            // y and z are kept.
            if(reward.idx == 1)

            {

                GameObject gotemp = Util.FindChildRecursive(trParent.GetChild(size - reward.idx), "Reward_CP").gameObject;

                gotemp.transform.position = new Vector3(0f, gotemp.transform.position.y, gotemp.transform.position.z);

            }

        }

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



    #region ------------------------------ event ------------------------------



    void OnClickClose()

    {

        // PageManager closes the page by looking it up through this object's name.
        PageManager.Instance.ClosePage(gameObject.name);

    }



    #endregion

}
