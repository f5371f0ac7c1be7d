/*
 * A confirmation popup for buying a treasure box. PageManager opens it and sends the box through
 * SetPageData and the callback through SetPageDele. Each button sets result and asks PageManager
 * to close the page; Close then calls the callback once and drops it.
 */
using UnityEngine;
using DLL_DataTables.DropContainers;
using DLL_DataTables.Shops;

/// <summary>
/// Asks to buy a treasure box: its name, icon and price. Close reports the answer to the caller:
/// 1 for OK, 0 for cancel.
/// </summary>
public class PageController_Lobby_Popup_Box : PageController
{
    private int result;
    private DeleGenericOneParam<int> deleBox;

    protected override void Awake()
    {
        base.Awake();

        Util.FindChildRecursive(this.gameObject, "Button_Cancel").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickClose"));
        Util.FindChildRecursive(this.gameObject, "Button_Purchase").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickOK"));
    }

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
        // Every opening starts from cancel, so a close that does not come through OK reports 0.
        this.result = 0;
    }

    public override void Close()
    {
        base.Close();
        // Clearing the callback after calling it means a second Close reports nothing, and a later
        // opening without a callback reports to nobody.
        if (this.deleBox != null)
        {
            this.deleBox(this.result);
            this.deleBox = null;
        }
    }

    /// <summary>
    /// Reached by name through SendMessage from PageManager, which sends it after SetPageData.
    /// </summary>
    void SetPageDele(DeleGenericOneParam<int> _dele)
    {
        this.deleBox = _dele;
    }

    void SetPageData(TreasureBoxDesc _box)
    {
        // Finds the box's table row by tcbox_idx. With no match, the title and sprite fall back to
        // "-".
        TCBoxPrimeInfo tcbox = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == _box.tcbox_idx);
        Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>().text = tcbox != null ? Util.GetCaption(tcbox.name) : "-";
        Util.FindChildRecursive(this.gameObject, "Sprite_Box").GetComponent<UISprite>().spriteName = tcbox != null ? tcbox.icon : "-";
        Util.FindChildRecursive(this.gameObject, "Label_OK").GetComponent<UILabel>().text = _box.price_a.ToString("N0");
    }

    void OnClickOK()
    {
        this.result = 1;
        // Closing through PageManager rather than calling Close directly also takes the page off
        // the open stack.
        PageManager.Instance.ClosePage(this.gameObject.name);
    }

    void OnClickClose()
    {
        this.result = 0;
        PageManager.Instance.ClosePage(this.gameObject.name);
    }
}
