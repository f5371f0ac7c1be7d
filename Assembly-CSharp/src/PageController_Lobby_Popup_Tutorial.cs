/*
 * Shows a tutorial popup. SetPageData sets the title and body captions from a TutorialPopUp and
 * activates the child of Tutorials whose name matches its image field. Open and Close both hide
 * every child of Tutorials, so a single SetPageData call after Open leaves exactly one image
 * visible. The OK button closes the page.
 */
using UnityEngine;
using DLL_DataTables.Tutorial;

public class PageController_Lobby_Popup_Tutorial : PageController
{
    private UILabel lbTitle;
    private UISprite spImg;
    private UILabel lbContents;

    private Transform trTutoRoot;

    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        this.lbTitle = Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>();
        this.spImg = Util.FindChildRecursive(this.gameObject, "Sprite_Tutorial_Img").GetComponent<UISprite>();
        this.lbContents = Util.FindChildRecursive(this.gameObject, "Label_Tutorial").GetComponent<UILabel>();


        EventDelegate del = new EventDelegate(this, "OnClickClose");
        Util.FindChildRecursive(this.gameObject, "Button_OK_1").GetComponent<UIButton>().onClick.Add(del);
        this.trTutoRoot = Util.FindChildRecursive(this.gameObject, "Tutorials").transform;
    }
    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;

        for (int i = 0; i < this.trTutoRoot.childCount; i++)
        {
            this.trTutoRoot.GetChild(i).gameObject.SetActive(false);
        }
    }

	public override void Close ()
	{
        base.Close();

        for (int i = 0; i < this.trTutoRoot.childCount; i++)
        {
            this.trTutoRoot.GetChild(i).gameObject.SetActive(false);
        }
	}
	
    #region local function
    void SetPageData(TutorialPopUp _popup)
    {
        if (_popup == null)
        {
            // A null popup returns early: the labels keep their previous text and no image is
            // shown.
            return;
        }
      
        this.lbTitle.text = Util.GetCaption(_popup.title);
        this.lbContents.text = Util.GetCaption(_popup.desc);
        Debug.Log(_popup.image);
        // image is the name of a child object under Tutorials, not a sprite name; spImg is not
        // touched here.
        Util.FindChildRecursive(this.trTutoRoot, _popup.image).gameObject.SetActive(true);
    }

    void OnClickClose()
    {
        PageManager.Instance.ClosePage(this.gameObject.name);
    }
    #endregion
}
