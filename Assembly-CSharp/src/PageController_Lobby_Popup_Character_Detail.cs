using DLL_Common.Shops;
using DLL_DataTables.Shops;

/// <summary>
/// A daily card's or a dice's detail, opened from its shop row: its name, the copies held and
/// needed, its price, and a buy button that asks the server for it.
/// </summary>
public class PageController_Lobby_Popup_Character_Detail : PageController
{
    private long sicode;
    /// <summary>A dice is a product of the stable table; a daily card is the shop's of the day.</summary>
    private bool bStable;

    protected override void Awake()
    {
        base.Awake();

        Util.FindChildRecursive(this.gameObject, "Button_Close").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickClose"));
        Util.FindChildRecursive(this.gameObject, "Button_Buy").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickBuy"));
    }

    /// <summary>The daily card of that order.</summary>
    void SetPageData(int _orderID)
    {
        DailyCardItem card = MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[_orderID].itmList[0];
        int max_count = Util.GetCardMaxCount_ID(card.itm.v1);
        this.sicode = card.SICODE;
        this.bStable = false;
        SetLabels(Util.GetCardName_ID(card.itm.v1), max_count < 0 ? "max" : Util.GetCardCurCount_ID(card.itm.v1) + "/" + max_count, card.price.a);
    }

    void SetPageData(CommonProductDesc _dice)
    {
        this.sicode = _dice.SICODE;
        this.bStable = true;
        SetLabels(Util.GetCaption(_dice.item_name), string.Empty, _dice.price_v1);
    }

    void SetLabels(string _name, string _count, int _price)
    {
        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = _name;
        Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>().text = _count;
        Util.FindChildRecursive(this.gameObject, "Label_Price").GetComponent<UILabel>().text = _price.ToString("N0");
    }

    void OnClickBuy()
    {
        WebSocketStateLobby.Instance.Request_Shop_CommonProduct_Buy(this.sicode, this.bStable);
        PageManager.Instance.ClosePage(this.gameObject.name);
    }

    void OnClickClose()
    {
        PageManager.Instance.ClosePage(this.gameObject.name);
    }
}
