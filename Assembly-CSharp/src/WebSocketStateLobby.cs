/*
 * Keeps the lobby's WebSocket and routes its traffic. Request methods fill a request object, and
 * Send writes it as JSON carrying the type's name and its fields. The socket's thread only queues
 * incoming text; Update drains that queue on the main thread, so Unity objects are touched only
 * there. Receive turns a failed reply into the error popup, or else calls the non-public method
 * whose name matches the message, on this class or on InGameManager. Those handlers store results
 * in MyUserData, refresh lobby views or the open page, or call the callback the requester left.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using DLL_Common.Enums;
using DLL_Common.Protocol;
using DLL_Common.Protocol.Lobby;
using DLL_Common.UserAssets;

/// <summary>
/// The lobby's connection to the server. Each request goes out as JSON with its message name;
/// each reply is queued by the socket's thread and handled on the main loop's frame by the private
/// method named after it, which updates MyUserData and tells the script that waits.
/// </summary>
public class WebSocketStateLobby : MonoBehaviour
{
    public static WebSocketStateLobby Instance;

    /// <summary>
    /// Read in Start, so it must be set before the first frame.
    /// </summary>
    public string address = "ws://127.0.0.1:7780/lobby";

    WebSocket socket;
    /// <summary>
    /// Shared between the socket thread, which enqueues, and Update, which dequeues. Every access
    /// happens under a lock on the queue itself.
    /// </summary>
    readonly Queue<string> received = new Queue<string>();
    /// <summary>Who waits for the date check and for the purchase's sequence.</summary>
    DeleGenericNoParam deleCheckDate;
    /// <summary>
    /// Both callbacks are kept after use, so each reply calls whatever was set last, and a newer
    /// request replaces the earlier callback.
    /// </summary>
    DeleGenericOneParam<long> delePurchasePrepare;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        this.socket = new WebSocket(this.address);
        // OnMessage runs on the socket's thread, so it only enqueues the text.
        this.socket.OnMessage += (sender, e) => { lock (this.received) this.received.Enqueue(e.Data); };
        // CheckIn is the first request on every connection, and its reply replaces all player
        // data.
        this.socket.OnOpen += (sender, e) => this.Send(new Request_CheckIn());
        this.socket.OnError += (sender, e) => Debug.LogError("lobby socket: " + e.Message);
        // ConnectAsync returns at once; OnOpen sends CheckIn once the connection is up.
        this.socket.ConnectAsync();
    }

    void OnDestroy()
    {
        // socket is still null if Start never ran.
        if (this.socket != null)
            this.socket.Close();
    }

    void Update()
    {
        // Handles every queued message within one frame. The lock is held only for the dequeue, so
        // Receive runs without blocking the socket thread.
        while (true)
        {
            string raw;
            lock (this.received)
            {
                if (this.received.Count == 0)
                    return;
                raw = this.received.Dequeue();
            }
            // JObject.Parse throws on text that is not a JSON object. That ends this frame's loop:
            // the bad message is already dequeued and lost, and the rest wait for the next frame.
            this.Receive(JObject.Parse(raw));
        }
    }

    void Send(ClientRequestHeader _request)
    {
        // The envelope holds the type's name and its fields; a Request_MailBox_List, for example,
        // goes out with name "Request_MailBox_List". Replies come back in the same shape and are
        // read by Receive.
        this.socket.Send(new JObject { ["name"] = _request.GetType().Name, ["body"] = JObject.FromObject(_request) }.ToString(Newtonsoft.Json.Formatting.None));
    }

    /// <summary>
    /// A failed reply opens the error popup; a good one goes to the method named after it.
    /// </summary>
    void Receive(JObject _msg)
    {
        string name = (string)_msg["name"];
        JObject body = (JObject)_msg["body"];
        // Every reply body is first read as a ResponseHeader to get its rt code and rt_if text.
        ResponseHeader header = body.ToObject<ResponseHeader>();
        if (header.rt != (int)ErrorCode.Success)
        {
            CommonErrorResponse error = new CommonErrorResponse();
            error.rt = (ErrorCode)header.rt;
            error.emsg = header.rt_if;
            // Any failure closes Loading_AD if it is open and shows Popup_Common0 with the code
            // and message. No handler is called, so a stored callback is not invoked for that
            // reply.
            PageManager.Instance.ClosePage("Loading_AD");
            PageManager.Instance.OpenPageParam<CommonErrorResponse>("Popup_Common0", error, null);
            return;
        }
        object receiver = this;
        // Handlers are non-public instance methods named exactly like the message, such as
        // Response_Shop_Enter. A name with no handler here goes to InGameManager when one exists.
        MethodInfo handler = this.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
        if (handler == null && InGameManager.Instance != null)
        {
            receiver = InGameManager.Instance;
            handler = typeof(InGameManager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
        // A message with no handler anywhere is logged and dropped.
        if (handler == null)
        {
            Debug.LogWarning("no handler for " + name);
            return;
        }
        // The body is converted to the handler's single parameter type, so every handler must take
        // exactly one parameter. An exception inside a handler arrives wrapped in
        // TargetInvocationException.
        handler.Invoke(receiver, new object[] { body.ToObject(handler.GetParameters()[0].ParameterType) });
    }

    #region requests
    public void Request_ConvertGoldIntoGem(int _need_gold)
    {
        Request_ConvertGoldIntoGem req = new Request_ConvertGoldIntoGem();
        req.need_gold = _need_gold;
        this.Send(req);
    }

    public void Request_GuideMode_Skip(int _step)
    {
        Request_GuideMode_Skip req = new Request_GuideMode_Skip();
        req.step = _step;
        this.Send(req);
    }

    public void Request_MailBox_List()
    {
        this.Send(new Request_MailBox_List());
    }

    public void Request_MailBox_TakeItems(List<MailID> _ids)
    {
        Request_MailBox_TakeItems req = new Request_MailBox_TakeItems();
        req.ids = _ids;
        this.Send(req);
    }

    public void Request_LeaderBoards_TopList(LeaderBoardTabType _tab)
    {
        Request_LeaderBoards_TopList req = new Request_LeaderBoards_TopList();
        req.tab = _tab;
        this.Send(req);
    }

    /// <summary>
    /// Looks for a match of that mode with the deck played.
    /// </summary>
    public void AskFindGame(GameMode _mode)
    {
        Request_GameMatch_Find req = new Request_GameMatch_Find();
        req.rMD = (int)_mode;
        // The deck is read from MyUserData at send time; a deck change after this call does not
        // affect the request.
        req.deckid = MonoSingleton<MyUserData>.instance.deckid;
        this.Send(req);
    }

    public void Request_GameMatch_CancelFind()
    {
        this.Send(new Request_GameMatch_CancelFind());
    }

    public void Request_Shop_Enter()
    {
        this.Send(new Request_Shop_Enter());
    }

    /// <summary>
    /// Asks whether the product is still on sale; _dele goes on with the purchase when it is.
    /// </summary>
    public void Request_Shop_CheckDate(ShopCorner _corner, long _sicode, DeleGenericNoParam _dele)
    {
        // Response_Shop_CheckDate calls this only on a successful reply. A failed check opens the
        // error popup instead.
        this.deleCheckDate = _dele;
        Request_Shop_CheckDate req = new Request_Shop_CheckDate();
        req.corner = _corner;
        req.sicode = _sicode;
        this.Send(req);
    }

    public void Request_Shop_CommonProduct_Buy(long _sicode, bool _stable)
    {
        Request_Shop_CommonProduct_Buy req = new Request_Shop_CommonProduct_Buy();
        req.sicode = _sicode;
        req.bStable = _stable;
        this.Send(req);
    }

    public void Request_Shop_CommonPackage_Buy(ShopCorner _corner, long _sicode)
    {
        Request_Shop_CommonPackage_Buy req = new Request_Shop_CommonPackage_Buy();
        req.corner = _corner;
        req.sicode = _sicode;
        this.Send(req);
    }

    public void Request_Shop_TreasureBox_Buy(long _sicode)
    {
        Request_Shop_TreasureBox_Buy req = new Request_Shop_TreasureBox_Buy();
        req.sicode = _sicode;
        this.Send(req);
    }

    public void Request_Skin_Buy(int _idx)
    {
        Request_Skin_Buy req = new Request_Skin_Buy();
        req.idx = _idx;
        this.Send(req);
    }

    public void Request_Skin_Wear(SkinType _type, int _idx, bool _wear)
    {
        Request_Skin_Wear req = new Request_Skin_Wear();
        req.type = _type;
        req.idx = _idx;
        req.bWear = _wear;
        this.Send(req);
    }

    /// <summary>
    /// Opens the store purchase on the server; _dele gets its sequence.
    /// </summary>
    public void Request_Purchase_Prepare(ShopCorner _corner, long _sicode, int _pk_type, int _pktype, DeleGenericOneParam<long> _dele)
    {
        // Response_Purchase_Prepare passes the server's sequence to this callback, and the caller
        // later hands that sequence to Request_Purchase_Success or Request_Purchase_Cancel.
        this.delePurchasePrepare = _dele;
        Request_Purchase_Prepare req = new Request_Purchase_Prepare();
        req.corner = _corner;
        req.sicode = _sicode;
        req.pk_type = _pk_type;
        req.pktype = _pktype;
        this.Send(req);
    }

    public void Request_Purchase_Success(string _receipt, long _sequence, string _signature)
    {
        Request_Purchase_Success req = new Request_Purchase_Success();
        req.receipt = _receipt;
        req.sequence = _sequence;
        req.signature = _signature;
        this.Send(req);
    }

    public void Request_SetCheatDice(bool _left, int _value)
    {
        // Game-room requests also go through this lobby socket. Their replies are handled here
        // when a matching method exists, otherwise by InGameManager.
        DLL_Common.Protocol.GameRoom.Request_SetCheatDice req = new DLL_Common.Protocol.GameRoom.Request_SetCheatDice();
        req.bLeft = _left;
        req.value = _value;
        this.Send(req);
    }

    public void Request_RollCombatDice(bool _siege, float _gauge)
    {
        DLL_Common.Protocol.GameRoom.Request_RollCombatDice req = new DLL_Common.Protocol.GameRoom.Request_RollCombatDice();
        req.bSiege = _siege;
        req.gauge = _gauge;
        this.Send(req);
    }

    public void Request_SiegeWarAnswer(bool _fight)
    {
        DLL_Common.Protocol.GameRoom.Request_SiegeWarAnswer req = new DLL_Common.Protocol.GameRoom.Request_SiegeWarAnswer();
        req.bFight = _fight;
        this.Send(req);
    }

    public void Request_Purchase_Cancel(long _sequence)
    {
        Request_Purchase_Cancel req = new Request_Purchase_Cancel();
        req.sequence = _sequence;
        this.Send(req);
    }
    #endregion

    /// <summary>
    /// The page of that name when it is open, which the reply then goes to.
    /// </summary>
    static GameObject OpenPage(string _name)
    {
        // Returns null for a page never created or one that is closed (inactive), so replies meant
        // for closed pages are dropped.
        GameObject page = PageManager.Instance.GetPageGameObject(_name);
        return page != null && page.activeInHierarchy ? page : null;
    }

    /// <summary>
    /// Takes what a reward changed into the player's data.
    /// </summary>
    internal static void TakeAssets(AssetsUpdatePackByRewarding _update)
    {
        // A currency field is replaced only when the update carries it; null means unchanged. An
        // update with GOLD null and GEM 50 keeps the old gold and sets gems to 50.
        FinanceAssetWallets wallet = MonoSingleton<MyUserData>.instance.srvData.fcPack;
        if (_update.fcPack.GOLD != null)
            wallet.GOLD = _update.fcPack.GOLD;
        if (_update.fcPack.GEM != null)
            wallet.GEM = _update.fcPack.GEM;
        if (_update.fcPack.CP != null)
            wallet.CP = _update.fcPack.CP;
        Merge(MonoSingleton<MyUserData>.instance.srvData.captainCardList, _update.captainCardList);
        Merge(MonoSingleton<MyUserData>.instance.srvData.crewCardList, _update.crewCardList);
        Merge(MonoSingleton<MyUserData>.instance.srvData.shipCardList, _update.shipCardList);
        Merge(MonoSingleton<MyUserData>.instance.srvData.diceList, _update.diceList);
        // The money display is refreshed once, after all merges are done.
        LobbyGUIManager.Instance.RefreshMoney();
    }

    static void Merge<T>(List<T> _mine, List<T> _changed) where T : CardItem
    {
        foreach (T card in _changed)
        {
            // Each changed card replaces any held card with the same SID, or is added if it is
            // new. The card goes to the end of the list, so the list's order is not kept.
            _mine.RemoveAll(c => c.SID == card.SID);
            _mine.Add(card);
        }
    }

    #region replies
    void Response_CheckIn(Response_CheckIn _res)
    {
        // The check-in reply becomes srvData itself, replacing all earlier player data.
        MonoSingleton<MyUserData>.instance.srvData = _res;
        LobbyGUIManager.Instance.RefreshMoney();
        LobbyGUIManager.Instance.RefreshGuide();
        LobbyGUIManager.Instance.UpdateMail_Dot(_res.Mail_NewCount);
    }

    void Response_ConvertGoldIntoGem(Response_ConvertGoldIntoGem _res)
    {
        MonoSingleton<MyUserData>.instance.srvData.fcPack = _res.synch_fcPack;
        LobbyGUIManager.Instance.RefreshMoney();
    }

    void Response_GuideMode_Skip(Response_GuideMode_Skip _res)
    {
        MonoSingleton<MyUserData>.instance.srvData.guide_list = _res.guide_list;
        LobbyGUIManager.Instance.RefreshGuide();
    }

    void Response_MailBox_List(Response_MailBox_List _res)
    {
        // Sent only to an open mailbox popup; a reply that arrives after the popup has closed is
        // ignored.
        GameObject page = OpenPage("Popup_Mailbox");
        if (page != null)
            page.SendMessage("GetMailBoxList", _res);
    }

    void Response_MailBox_TakeItems(Response_MailBox_TakeItems _res)
    {
        // Assets are applied before the gacha page shows them, so balances are already current by
        // then.
        TakeAssets(_res.assetsUpdates);
        ShowGacha(_res.assetsUpdates);
    }

    /// <summary>
    /// The gacha page that a claim or a box opened shows what was received.
    /// </summary>
    static void ShowGacha(AssetsUpdatePackByRewarding _update)
    {
        // Each of the two popups that is open gets the received items, so both get them if both
        // are open.
        foreach (string name in new[] { "Popup_Gacha", "Popup_Gacha_Open" })
        {
            GameObject page = OpenPage(name);
            if (page != null)
                page.SendMessage("ShowItems", _update.rcvinfos);
        }
    }

    /// <summary>
    /// Keeps the board with the time it came, and shows it on the leaderboard page.
    /// </summary>
    void Response_LeaderBoards_TopList(Response_LeaderBoards_TopList _res)
    {
        _res.board.time = GameManager.GametimeSinceStartup;
        // A tab type not listed here is not stored, but it is still sent to the page.
        switch (_res.board.tab)
        {
            case LeaderBoardTabType.LEADER_BOARD_ENDLESS_PVP: MonoSingleton<MyUserData>.instance.srvLeaderBoard_EndlessPVP = _res.board; break;
            case LeaderBoardTabType.LEADER_BOARD_LEAGUE: MonoSingleton<MyUserData>.instance.srvLeaderBoard_League = _res.board; break;
            case LeaderBoardTabType.LEADER_BOARD_SEASON_KOWINS: MonoSingleton<MyUserData>.instance.srvLeaderBoard_KOWins = _res.board; break;
            case LeaderBoardTabType.LEADER_BOARD_SEASON_BESTSTREAKWINS: MonoSingleton<MyUserData>.instance.srvLeaderBoard_StraightWins = _res.board; break;
            case LeaderBoardTabType.LEADER_BOARD_BOSS_SHOOT: MonoSingleton<MyUserData>.instance.srvLeaderBoard_BossKill = _res.board; break;
        }
        GameObject page = OpenPage("Popup_Leaderboard");
        if (page != null)
            page.SendMessage("GetLeaderboardList", _res.board.tab);
    }

    void Response_GameMatch_Find(Response_GameMatch_Find _res)
    {
    }

    void Response_GameMatch_CancelFind(Response_GameMatch_CancelFind _res)
    {
    }

    void Response_Shop_Enter(Response_Shop_Enter _res)
    {
        MonoSingleton<MyUserData>.instance.srvShop = _res;
        // The shop list is built from the stored reply, so the reply must be stored first.
        LobbyGUIManager.Instance.Shop.EnterShopMakeList();
    }

    void Response_Shop_CheckDate(Response_Shop_CheckDate _res)
    {
        if (this.deleCheckDate != null)
            this.deleCheckDate();
    }

    void Response_Shop_CommonProduct_Buy(Response_Shop_CommonProduct_Buy _res)
    {
        // A bought daily card replaces its slot in the daily corner at order_id, which must be a
        // valid index into innerList.
        if (_res.daily != null)
            MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[_res.daily.order_id] = _res.daily;
        TakeAssets(_res.assetsUpdates);
        RefreshShopCards();
    }

    /// <summary>
    /// The shop's daily card and dice rows show the cards and dice held now.
    /// </summary>
    static void RefreshShopCards()
    {
        LobbyGUIManager.Instance.Shop.RefreshDailyCard();
        LobbyGUIManager.Instance.Shop.RefreshDailyCard_Price();
        LobbyGUIManager.Instance.Shop.RefreshDiceCard();
    }

    void Response_Shop_CommonPackage_Buy(Response_Shop_CommonPackage_Buy _res)
    {
        this.TakePackage(_res.package);
        TakeAssets(_res.assetsUpdates);
    }

    void Response_Shop_TreasureBox_Buy(Response_Shop_TreasureBox_Buy _res)
    {
        TakeAssets(_res.assetsUpdates);
        ShowGacha(_res.assetsUpdates);
        RefreshShopCards();
    }

    void Response_Skin_Buy(Response_Skin_Buy _res)
    {
        // Replacing by idx keeps exactly one entry per skin.
        MonoSingleton<MyUserData>.instance.srvData.skin_list.RemoveAll(s => s.idx == _res.skin.idx);
        MonoSingleton<MyUserData>.instance.srvData.skin_list.Add(_res.skin);
        TakeAssets(_res.assetsUpdates);
        LobbyGUIManager.Instance.Shop.RefreshSkin();
    }

    void Response_Skin_Wear(Response_Skin_Wear _res)
    {
        // Wearing replaces both the deck's skin info and the whole skin list with the server's
        // copies.
        MonoSingleton<MyUserData>.instance.srvData.skin_deck_info = _res.skin_deck_info;
        MonoSingleton<MyUserData>.instance.srvData.skin_list = _res.skin_list;
        LobbyGUIManager.Instance.Shop.RefreshSkin();
    }

    void Response_Purchase_Prepare(Response_Purchase_Prepare _res)
    {
        if (this.delePurchasePrepare != null)
            this.delePurchasePrepare(_res.sequence);
    }

    void Response_Purchase_Success(Response_Purchase_Success _res)
    {
        // The package is updated only when the purchase was for one; the assets are applied either
        // way.
        if (_res.package != null)
            this.TakePackage(_res.package);
        TakeAssets(_res.assetsUpdates);
    }

    void Response_Purchase_Cancel(Response_Purchase_Cancel _res)
    {
    }

    void Response_SetCheatDice(DLL_Common.Protocol.GameRoom.Response_SetCheatDice _res)
    {
        // Reads InGameManager.Instance, so it needs a game room to be loaded.
        CheatController cheat = InGameManager.Instance.GetComponentInChildren<CheatController>();
        cheat.DisplayCheatDice1(_res.left);
        cheat.DisplayCheatDice2(_res.right);
    }

    /// <summary>
    /// A match is found: the lobby gives way to the game room, seated on the player's board.
    /// </summary>
    void Notice_GameMatch(Notice_GameMatch _notice)
    {
        // Closing every page first empties the stack, so no lobby popup stays over the room.
        PageManager.Instance.AllClose();
        LobbyGUIManager.Instance.gameObject.SetActive(false);
        LobbyGUIManager.Instance.Shop.gameObject.SetActive(false);
        // The room prefab is loaded from Resources/Scene and named InGame.
        GameObject room = GameObject.Instantiate(Resources.Load("Scene/InGame") as GameObject);
        room.name = "InGame";
        // The board id comes from the rank game summary stored at check-in.
        GameGUIManager.Instance.StartRoom(MonoSingleton<MyUserData>.instance.srvData.rankGameSummary.bbid);
    }

    /// <summary>
    /// The package as the server sells it now, and its row shown again.
    /// </summary>
    void TakePackage(DLL_Common.Shops.PackageProduct _package)
    {
        List<DLL_Common.Shops.PackageProduct> packages = MonoSingleton<MyUserData>.instance.srvShop.thePackageList;
        // Matched by SICODE. A package the shop list does not hold is not added, but the package
        // view is refreshed anyway.
        int at = packages.FindIndex(p => p.SICODE == _package.SICODE);
        if (at >= 0)
            packages[at] = _package;
        LobbyGUIManager.Instance.Shop.RefreshPackage();
    }
    #endregion
}
