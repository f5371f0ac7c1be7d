using UnityEngine;
using DLL_Common.Enums;
using DLL_Common.Protocol.Lobby;
using DLL_DataTables;

/// <summary>
/// The common message popup: a title, a message, OK and an optional Cancel. OK hands 1 to the
/// callback, Cancel and Close hand 0.
/// </summary>
public class PageController_Lobby_Popup_Common0 : PageController
{
    UILabel lbTitle;
    UILabel lbDesc;
    UILabel lbOK;
    UILabel lbCancel;
    GameObject goCancel;

    DeleGenericOneParam<int> dele;

    protected override void Awake()
    {
        base.Awake();

        this.lbTitle = Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>();
        this.lbDesc = Util.FindChildRecursive(this.gameObject, "Label_Description").GetComponent<UILabel>();
        this.lbOK = Util.FindChildRecursive(this.gameObject, "Label_OK").GetComponent<UILabel>();
        this.lbCancel = Util.FindChildRecursive(this.gameObject, "Label_Cancel").GetComponent<UILabel>();

        Util.FindChildRecursive(this.gameObject, "Button_OK").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickOK"));
        this.goCancel = Util.FindChildRecursive(this.gameObject, "Button_Cancel");
        this.goCancel.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickCancel"));
        Util.FindChildRecursive(this.gameObject, "Button_Close").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickCancel"));
    }

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
        this.dele = null;
        this.lbTitle.text = string.Empty;
        this.SetButton(Util.GetCaption("system_ok"));
    }

    public override void Close()
    {
        base.Close();
    }

    public void SetTitle(string _title)
    {
        this.lbTitle.text = _title;
    }

    /// <summary>
    /// OK only.
    /// </summary>
    public void SetButton(string _ok)
    {
        this.lbOK.text = _ok;
        this.goCancel.SetActive(false);
    }

    /// <summary>
    /// OK and Cancel; an empty Cancel label keeps the usual one.
    /// </summary>
    public void SetButton(string _ok, string _cancel)
    {
        this.lbOK.text = _ok;
        this.lbCancel.text = string.IsNullOrEmpty(_cancel) ? Util.GetCaption("system_cancel") : _cancel;
        this.goCancel.SetActive(true);
    }

    void SetPageData(string _message)
    {
        this.lbDesc.text = _message;
    }

    /// <summary>
    /// Asks to confirm a purchase in the shop corner.
    /// </summary>
    void SetPageData(ShopCorner _corner)
    {
        this.lbDesc.text = Util.GetCaption("shop_buy_confirm");
        this.SetButton(Util.GetCaption("system_ok"), string.Empty);
    }

    /// <summary>
    /// Shows a failed request's error: its caption from the error table, else its code.
    /// </summary>
    void SetPageData(CommonErrorResponse _error)
    {
        this.lbTitle.text = Util.GetCaption("error_title");
        ErrorCodeData data = ConfigData.theErrorCodeTable.erlist.Find(e => e.idx == (int)_error.rt);
        this.lbDesc.text = data != null ? Util.GetCaption(data.caption) : _error.rt.ToString();
    }

    void SetPageDele(DeleGenericOneParam<int> _dele)
    {
        this.dele = _dele;
    }

    void OnClickOK()
    {
        this.Answer(1);
    }

    void OnClickCancel()
    {
        this.Answer(0);
    }

    void Answer(int _value)
    {
        DeleGenericOneParam<int> answer = this.dele;
        PageManager.Instance.ClosePage(this.gameObject.name);
        if (answer != null)
            answer(_value);
    }
}
