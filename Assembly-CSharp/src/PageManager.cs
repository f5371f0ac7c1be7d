/*
 * Tracks pages by name. Show instantiates a page's prefab the first time, reuses that object
 * afterwards, moves its name to the top of the stack, activates it, and passes the parameter and
 * callback by SendMessage. ClosePage takes the name off the stack and lets the page's
 * PageController close it, or simply deactivates a page that has no controller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens pages by name from their prefabs under Resources/Page, each made once, and keeps the
/// stack of open pages; a page's place on the stack is its PageCount.
/// </summary>
public class PageManager : MonoBehaviour
{
    public static PageManager Instance;

    /// <summary>Which reward table Popup_Leaderboard_Reward lists when it opens.</summary>
    public LeaderBoardRewardType Leaderboard_RewardType;

    /// <summary>
    /// pages holds every page ever created, open or closed; stack holds only the open ones, oldest
    /// first.
    /// </summary>
    readonly Dictionary<string, GameObject> pages = new Dictionary<string, GameObject>();
    readonly List<string> stack = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    public void OpenPage(string _name, string _param = "", System.Delegate _dele = null)
    {
        this.Show(_name, _param, _dele);
    }

    public void OpenPageParam<T>(string _name, T _param, System.Delegate _dele)
    {
        this.Show(_name, _param, _dele);
    }

    public void OpenPageParamDele<T, R>(string _name, T _param, DeleGenericOneParam<R> _dele)
    {
        this.Show(_name, _param, _dele);
    }

    void Show(string _name, object _param, System.Delegate _dele)
    {
        GameObject page;
        if (!this.pages.TryGetValue(_name, out page))
        {
            // If no prefab exists under Page, Resources.Load returns null and Instantiate throws.
            page = GameObject.Instantiate(Resources.Load("Page/" + _name) as GameObject);
            page.name = _name;
            this.pages.Add(_name, page);
        }
        // Removing before adding moves a reopened page to the top instead of listing it twice. Its
        // PageCount is then the stack size, so with two other pages open it gets 3.
        this.stack.Remove(_name);
        this.stack.Add(_name);
        page.SetActive(true);

        PageController controller = page.GetComponent<PageController>();
        if (controller == null)
            return;
        controller.OpenPage(this.stack.Count);
        // DontRequireReceiver lets pages without SetPageData or SetPageDele ignore these messages.
        // SetPageData is sent even when the parameter is the empty default.
        page.SendMessage("SetPageData", _param, SendMessageOptions.DontRequireReceiver);
        if (_dele != null)
            page.SendMessage("SetPageDele", _dele, SendMessageOptions.DontRequireReceiver);
    }

    public void ClosePage(string _name)
    {
        GameObject page = this.GetPageGameObject(_name);
        // A page that is not on the stack is left alone, so closing it a second time does nothing.
        if (page == null || !this.stack.Remove(_name))
            return;
        PageController controller = page.GetComponent<PageController>();
        if (controller != null)
            controller.Close();
        else
            page.SetActive(false);
    }

    public void AllClose()
    {
        // Walks from the top down because each ClosePage shrinks the stack, which keeps every
        // remaining index valid.
        for (int i = this.stack.Count - 1; i >= 0; i--)
            this.ClosePage(this.stack[i]);
    }

    public GameObject GetPageGameObject(string _name)
    {
        GameObject page;
        return this.pages.TryGetValue(_name, out page) ? page : null;
    }
}
