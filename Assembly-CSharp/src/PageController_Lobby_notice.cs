/*
 * Shows a short-lived notice. SetPageData sets the page sorting order to 10010, writes the text
 * into the first UILabel found under the page, and replays notice_appear from its start. When
 * OnCompleteAnimPage receives that animation's name, the page closes itself.
 */
using UnityEngine;
using System;

public class PageController_Lobby_notice : PageController
{
    private Animator anim;
    private UILabel lbContents;

    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        this.anim = this.GetComponentInChildren<Animator>();
        this.lbContents = this.GetComponentInChildren<UILabel>();
    }

    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;

    }

    public override void Close()
    {
        base.Close();
    }

    #region local function
    void SetPageData(string _result)
    {
        this.SetPageSortingOrder(10010);

        this.lbContents.text = _result;
        this.anim.Play("notice_appear", 0, 0f);
    }


    void OnCompleteAnimPage(string _animName)
    {
        // Only the end of notice_appear closes the page; completion events for any other animation
        // name are ignored.
        if (_animName.Equals("notice_appear"))
        {
            PageManager.Instance.ClosePage(this.gameObject.name);
        }
    }
    #endregion
}
