/*
 * Asks the player to rate the app. The close and blue buttons just close the popup. The yellow
 * button increments checkAppPar in the user data, opens the store page for the running platform,
 * and closes. Each Open also increments the user data's wins counter.
 */
using UnityEngine;

public class PageController_Lobby_Popup_Rate_Star : PageController
{
    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        // One delegate instance is added to both dismiss buttons, so both run OnClickClose.
        EventDelegate del = new EventDelegate(this, "OnClickClose");
        Util.FindChildRecursive(this.gameObject, "Button_Close").GetComponent<UIButton>().onClick.Add(del);
        Util.FindChildRecursive(this.gameObject, "Button_Blue").GetComponent<UIButton>().onClick.Add(del);

        del = new EventDelegate(this, "OnClickRate");
        Util.FindChildRecursive(this.gameObject, "Button_Yellow").GetComponent<UIButton>().onClick.Add(del);

    }
    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;

        MonoSingleton<MyUserData>.instance.wins++;
    }

	public override void Close ()
	{
        base.Close();
	}
	
    #region local function
    void SetPageData(string _result)
    {
    }

    void OnClickRate()
    {
        MonoSingleton<MyUserData>.instance.checkAppPar++;

        // Only Android and iPhone players open a store page. On any other platform the counter
        // still rises and the popup simply closes.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=com.example.app");
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID?mt=8");
        }

        PageManager.Instance.ClosePage(this.gameObject.name);
    }


    void OnClickClose()
    {

        PageManager.Instance.ClosePage(this.gameObject.name);
    }
    #endregion
}
