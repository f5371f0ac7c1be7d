using System.Collections.Generic;
using UnityEngine;
using DLL_Common.UserAssets;

/// <summary>
/// What a claimed mail or an opened box gave (Popup_Gacha, and Popup_Gacha_Open, which first plays
/// the box's open clip): a row per item with its name and count, once the server's reply comes.
/// </summary>
public class PageController_Lobby_Popup_Gacha : PageController
{
    UIGrid grid;
    GameObject pre_item;

    protected override void Awake()
    {
        base.Awake();
        grid = Util.FindChildRecursive(this.gameObject, "Grid").GetComponent<UIGrid>();
        pre_item = Resources.Load("LobbyItem/Popup_Gacha_Item") as GameObject;
        Util.FindChildRecursive(this.gameObject, "Button_Close").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickClose"));
    }

    /// <summary>The rows of the last claim leave; the next reply's come.</summary>
    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
        foreach (Transform row in grid.GetChildList())
        {
            row.parent = null;
            Destroy(row.gameObject);
        }
    }

    void SetPageData(string _openClip)
    {
        if (!string.IsNullOrEmpty(_openClip))
            this.GetComponentInChildren<Animator>().Play(_openClip, 0, 0f);
    }

    void ShowItems(List<ItemCommonDesc> _items)
    {
        foreach (ItemCommonDesc itm in _items)
        {
            GameObject row = GameObject.Instantiate(pre_item);
            Util.AttachTransform(row, grid.transform);
            Util.FindChildRecursive(row, "Label_Name").GetComponent<UILabel>().text = Util.GetItemName(itm);
            Util.FindChildRecursive(row, "Label_Count").GetComponent<UILabel>().text = "x" + Util.GetItemCount(itm).ToString("N0");
        }
        grid.Reposition();
    }

    void OnClickClose()
    {
        PageManager.Instance.ClosePage(this.gameObject.name);
    }
}
