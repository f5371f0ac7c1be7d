/*
 * Asks whether to skip the tutorial. Its buttons are fetched through a UtilComponent child, which
 * is initialised first. Cancel just closes the page; Skip calls SetGuideSkip on the lobby manager
 * and then closes.
 */
using UnityEngine;

public class PageController_Tutorial_Skip_Popup : PageController
{
    UtilComponent comp;

    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        comp = GetComponentInChildren<UtilComponent>();
        comp.InitComponent();

        comp.GetButton("Button_Cancle").onClick.Add(new EventDelegate(this, "OnClickClose"));
        comp.GetButton("Button_Skip").onClick.Add(new EventDelegate(this, "OnClickSkip"));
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


    void OnClickClose()
    {
        PageManager.Instance.ClosePage(this.gameObject.name);
    }


    void OnClickSkip()
    {
        // The skip is recorded before the page closes, so it happens even if closing tears this
        // object down.
        LobbyGUIManager.Instance.SetGuideSkip();
        PageManager.Instance.ClosePage(this.gameObject.name);
    }
    #endregion
}
