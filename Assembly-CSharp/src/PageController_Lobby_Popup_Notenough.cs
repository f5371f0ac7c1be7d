/*
 * Popup for a gold shortfall: it converts the missing gold into a gem price and lets the player
 * pay it. SetPageData(long) stores the gold amount and shows both numbers. OK either asks the
 * server to convert or, when gems are too few, opens a prompt whose answer can send the player to
 * the gem shop.
 */
using DLL_Common.Constraints;




using UnityEngine;



public class PageController_Lobby_Popup_Notenough : PageController

{

    /// <summary>
    /// Gem cost of need_gold, computed by CommonConstraints.ConvertGoldIntoGem and read by
    /// OnClickOK.
    /// </summary>
    int need_gem;

    int need_gold;



    UILabel lbDesc;

    UILabel lbPrice;



    /// <summary>
    /// Callback for the Popup_Common0 prompt, created once in Awake.
    /// </summary>
    DeleGenericOneParam<int> dele_move_shop;



    public PageController_Lobby_Popup_Notenough() { }



    protected override void Awake()
    {
        base.Awake();

        dele_move_shop = new DeleGenericOneParam<int>(ResultMoveShop);

        lbDesc = Util.FindChildRecursive(gameObject, "Label_description").GetComponent<UILabel>();
        lbPrice = Util.FindChildRecursive(gameObject, "Label_Num").GetComponent<UILabel>();

        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");
        Util.FindChildRecursive(gameObject, "Button_Cancel").GetComponent<UIButton>().onClick.Add(evt_close);

        EventDelegate evt_ok = new EventDelegate(this, "OnClickOK");
        UIButton btn_ok = Util.FindChildRecursive(gameObject, "Button_OK").GetComponent<UIButton>();
        btn_ok.onClick.Add(evt_ok);
    }



    protected override void Open(int _pageCount)

    {

        PageCount = _pageCount;

    }



    public override void Close()

    {

        base.Close();

    }



    #region ------------------------------ page data ------------------------------

    void SetPageData(string _result)

    {

    }



    void SetPageData(long _result)
    {
        // The long is cast to int without a check, so amounts above int.MaxValue wrap around.
        need_gold = (int)_result;
        lbDesc.text = string.Format(Util.GetCaption("caption_all_224"), need_gold.ToString("N0"));
        need_gem = CommonConstraints.ConvertGoldIntoGem(need_gold);
        lbPrice.text = need_gem.ToString("N0");
    }

    #endregion



    #region ------------------------------ event ------------------------------

    void OnClickOK()
    {
        // Compared against the current gem balance; an exactly equal balance goes on to the
        // conversion request.
        if (need_gem > MonoSingleton<MyUserData>.instance.srvData.fcPack.GEM.Currency)
        {
            PageManager.Instance.OpenPageParamDele<string, int>("Popup_Common0", Util.GetCaption("caption_all_100"), dele_move_shop);
            PageManager.Instance.GetPageGameObject("Popup_Common0").GetComponent<PageController_Lobby_Popup_Common0>().SetButton(Util.GetCaption("caption_all_101"), string.Empty);
        }
        else
        {
            WebSocketStateLobby.Instance.Request_ConvertGoldIntoGem(need_gold);
        }
        // Runs on both branches, so this popup always closes after OK.
        PageManager.Instance.ClosePage(gameObject.name);
    }

    void ResultMoveShop(int _value)
    {
        // Values below 1 are ignored. A value of 1 or more closes every page and opens the gem
        // shop.
        if (_value < 1)
            return;

        PageManager.Instance.AllClose();
        LobbyGUIManager.Instance.OnClickShop_Gem();
    }

    void OnClickClose()
    {
        PageManager.Instance.ClosePage(gameObject.name);
    }

    #endregion

}
