using UnityEngine;
using DLL_Common.UserAssets;

/// <summary>
/// The lobby: the player's wallet on top, the shop panel, and what the lobby's popups ask of it.
/// </summary>
public class LobbyGUIManager : MonoBehaviour
{
    public static LobbyGUIManager Instance;

    /// <summary>NONE once the guide is done; GUIDE while the player is still in it.</summary>
    public enum LOBBY_STATE
    {
        NONE,
        GUIDE,
    }

    public LOBBY_STATE lobby_state = LOBBY_STATE.NONE;

    /// <summary>The atlases of the captain and crew portraits.</summary>
    public UIAtlas atlas_cap;
    public UIAtlas atlas_crew;

    ShopController shop;

    void Awake()
    {
        Instance = this;
        this.atlas_cap = (Resources.Load("Atlas/Atlas_Captain") as GameObject).GetComponent<UIAtlas>();
        this.atlas_crew = (Resources.Load("Atlas/Atlas_Crew") as GameObject).GetComponent<UIAtlas>();
    }

    /// <summary>
    /// The lobby's shop panel, made the first time it is shown.
    /// </summary>
    public ShopController Shop
    {
        get
        {
            if (this.shop == null)
            {
                this.shop = GameObject.Instantiate(Resources.Load("UI/Shop") as GameObject).GetComponent<ShopController>();
                this.shop.name = "Shop";
            }
            return this.shop;
        }
    }

    /// <summary>
    /// A panel that was rebuilt starts its scroll views from the top again.
    /// </summary>
    public void RefreshDrag(GameObject _panel)
    {
        foreach (UIScrollView sv in _panel.GetComponentsInChildren<UIScrollView>(true))
            sv.ResetPosition();
    }

    /// <summary>
    /// The lobby is in its guide state while a guide step is not done.
    /// </summary>
    public void RefreshGuide()
    {
        this.lobby_state = MonoSingleton<MyUserData>.instance.srvData.guide_list.Exists(g => !g.bDone) ? LOBBY_STATE.GUIDE : LOBBY_STATE.NONE;
    }

    /// <summary>
    /// The dot on the mail button shows while mail is waiting.
    /// </summary>
    public void UpdateMail_Dot(int _count)
    {
        MonoSingleton<MyUserData>.instance.srvData.Mail_NewCount = _count;
        Util.FindChildRecursive(this.gameObject, "Sprite_Mail_Dot").SetActive(_count > 0);
    }

    /// <summary>
    /// Shows the wallet that the server last sent.
    /// </summary>
    public void RefreshMoney()
    {
        FinanceAssetWallets wallet = MonoSingleton<MyUserData>.instance.srvData.fcPack;
        Util.FindChildRecursive(this.gameObject, "Label_Gold").GetComponent<UILabel>().text = wallet.GOLD.Currency.ToString("N0");
        Util.FindChildRecursive(this.gameObject, "Label_Gem").GetComponent<UILabel>().text = wallet.GEM.Currency.ToString("N0");
        Util.FindChildRecursive(this.gameObject, "Label_CP").GetComponent<UILabel>().text = wallet.CP.Currency.ToString("N0");
    }

    /// <summary>
    /// Opens the shop on its gem section and asks the server what it sells.
    /// </summary>
    public void OnClickShop_Gem()
    {
        this.Shop.gameObject.SetActive(true);
        this.Shop.OnClickGoogs();
        this.Shop.OnClickGEM_GO();
        WebSocketStateLobby.Instance.Request_Shop_Enter();
    }

    /// <summary>
    /// Skips the guide from its first step not yet done.
    /// </summary>
    public void SetGuideSkip()
    {
        GuideModeInfo guide = MonoSingleton<MyUserData>.instance.srvData.guide_list.Find(g => !g.bDone);
        if (guide != null)
            WebSocketStateLobby.Instance.Request_GuideMode_Skip(guide.guide_step);
    }
}
