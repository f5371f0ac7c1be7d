/*
 * Popup shown when a league starts. Opening it clears the user's clupgrade value, and its yellow
 * button closes it through PageManager.
 */
using UnityEngine;



public class PageController_Lobby_Popup_LeagueStart : PageController

{



    public PageController_Lobby_Popup_LeagueStart() { }



    protected override void Awake()

    {

        base.Awake();



        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");

        Util.FindChildRecursive(gameObject, "Button_Yellow").GetComponent<UIButton>().onClick.Add(evt_close);

    }



    protected override void Open(int _pageCount)

    {

        PageCount = _pageCount;

        // The reset runs on every open, so any later reader of clupgrade sees 0 once this popup
        // has appeared.
        MonoSingleton<MyUserData>.instance.clupgrade = 0;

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



    #region ------------------------------ event ------------------------------



    void OnClickClose()

    {

        PageManager.Instance.ClosePage(gameObject.name);

    }



    #endregion

}
