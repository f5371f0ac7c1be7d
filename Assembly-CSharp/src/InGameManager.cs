using UnityEngine;
using DLL_Common.Protocol.GameRoom;
using DLL_Common.Protocol.GameRoom.SkillEffectNotifications;

/// <summary>
/// The game room's turn: it takes the server's notices (from the lobby's socket, by their names)
/// and hands each to the page or fortress that shows it, one show after another: a notice that
/// comes while a fortress or a cut-scene page is still showing the last one waits for its end.
/// </summary>
public class InGameManager : MonoBehaviour
{
    public static InGameManager Instance;

    readonly System.Collections.Generic.Queue<System.Action> waiting = new System.Collections.Generic.Queue<System.Action>();
    public bool showing;
    string showingPage;
    public int myHealth = 100;
    public int yourHealth = 100;
    bool diceSet;

    void Awake()
    {
        Instance = this;
    }

    static bool Mine(long _uid)
    {
        return _uid == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid;
    }

    public void ChangeTileLevelStart(int _seq)
    {
        TileController tc = TileManager.Instance.GetTileController(_seq);
        if (tc != null)
            tc.changing = true;
    }

    /// <summary>
    /// The tile takes the level of the fortress on it once its show has ended.
    /// </summary>
    public void ChangeTileLevelEnd(int _seq)
    {
        TileController tc = TileManager.Instance.GetTileController(_seq);
        if (tc == null)
            return;
        tc.level = tc.GetComponent<BuildingController>().level;
        tc.changing = false;
    }

    /// <summary>The player's captain lost _dmg and has _hp left.</summary>
    public void SetHealthMeDown(int _hp, int _dmg, DeleGenericNoParam _dele, bool _show)
    {
        this.ShowHealth("Me", _hp, _dmg, _dele);
    }

    public void SetHealthYouDown(int _hp, int _dmg, DeleGenericNoParam _dele, bool _show)
    {
        this.ShowHealth("You", _hp, _dmg, _dele);
    }

    void ShowHealth(string _side, int _hp, int _dmg, DeleGenericNoParam _dele)
    {
        Util.FindChildRecursive(GameGUIManager.Instance.gameObject, "Label_HP_" + _side).GetComponent<UILabel>().text = _hp.ToString();
        Util.FindChildRecursive(GameGUIManager.Instance.gameObject, "Label_HP_Damage_" + _side).GetComponent<UILabel>().text = "-" + _dmg;
        if (_dele != null)
            _dele();
    }

    /// <summary>Both captains' HP as the last combat left them.</summary>
    void ShowHealth()
    {
        Util.FindChildRecursive(GameGUIManager.Instance.gameObject, "Label_HP_Me").GetComponent<UILabel>().text = this.myHealth.ToString();
        Util.FindChildRecursive(GameGUIManager.Instance.gameObject, "Label_HP_You").GetComponent<UILabel>().text = this.yourHealth.ToString();
    }

    public void FightCaptainRollDice(float _gauge)
    {
        WebSocketStateLobby.Instance.Request_RollCombatDice(false, _gauge);
    }

    public void FightFortressRollDice(float _gauge)
    {
        WebSocketStateLobby.Instance.Request_RollCombatDice(true, _gauge);
    }

    public void SetCheatLeft(int _value)
    {
        WebSocketStateLobby.Instance.Request_SetCheatDice(true, _value);
    }

    public void SetCheatRight(int _value)
    {
        WebSocketStateLobby.Instance.Request_SetCheatDice(false, _value);
    }

    /// <summary>
    /// The fortress on a tile, set up the first time one is built there.
    /// </summary>
    static BuildingController Fortress(int _tileidx, long _owner)
    {
        TileController tc = TileManager.Instance.GetTileController(_tileidx);
        if (tc == null)
        {
            Util.Log("Can't Find TileController", LogOption.Error, "FF0000");
            return null;
        }
        BuildingController bc = tc.GetComponent<BuildingController>();
        if (bc.transform.GetChild(0).childCount == 0)
            bc.Init(tc.AttType, Mine(_owner));
        return bc;
    }

    /// <summary>
    /// Shows a notice when the shows before it have ended; the pages a turn shows for a moment
    /// close when the next notice is shown.
    /// </summary>
    void Show(System.Action _show)
    {
        this.waiting.Enqueue(_show);
        this.Pump();
    }

    void Pump()
    {
        while (!this.showing && this.waiting.Count > 0)
        {
            PageManager.Instance.ClosePage("Ingame_EventCard");
            PageManager.Instance.ClosePage("Ingame_FreeMove");
            PageManager.Instance.ClosePage("Ingame_BossReward");
            this.waiting.Dequeue()();
        }
    }

    void ShowDone()
    {
        this.showing = false;
        this.Pump();
    }

    /// <summary>
    /// A page whose show ends when it closes itself, at its clip's end.
    /// </summary>
    void ShowPage(string _page)
    {
        this.showingPage = _page;
        this.showing = true;
    }

    /// <summary>
    /// A page the turn shows for a moment: the next notice waits a second for it.
    /// </summary>
    void ShowMoment()
    {
        this.showing = true;
        this.StartCoroutine(this.Moment());
    }

    System.Collections.IEnumerator Moment()
    {
        yield return Util.GetWaitForSeconds(1f);
        this.ShowDone();
    }

    void Update()
    {
        if (this.showingPage == null)
            return;
        GameObject page = PageManager.Instance.GetPageGameObject(this.showingPage);
        if (page != null && page.activeSelf)
            return;
        this.showingPage = null;
        this.ShowDone();
    }

    void Notice_ReplyFortressBuildAsk_Build(Notice_ReplyFortressBuildAsk_Build _notice)
    {
        this.Show(() =>
        {
            BuildingController bc = Fortress(_notice.whereTileIdx, _notice.who);
            if (bc == null)
                return;
            this.showing = true;
            if (_notice.lv > 1)
                bc.SetBuildLevel2(_notice, this.ShowDone);
            else
                bc.SetBuildLevel1(_notice, this.ShowDone);
        });
    }

    void Notice_FortressAttackInvader(Notice_FortressAttackInvader _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPageParam<Notice_FortressAttackInvader>("Ingame_Battle_Tile", _notice, null);
            this.ShowPage("Ingame_Battle_Tile");
        });
    }

    void SNotice_SEN_PopUpCannon(SNotice_SEN_PopUpCannon _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPageParam<SNotice_SEN_PopUpCannon>("Ingame_Battle_Tile", _notice, null);
            this.ShowPage("Ingame_Battle_Tile");
        });
    }

    /// <summary>The fortress on a notice's tile, for the show the notice runs on it (a standing one to destroy or capture).</summary>
    void OnFortress(int _tileidx, System.Action<BuildingController> _show)
    {
        this.Show(() =>
        {
            TileController tc = TileManager.Instance.GetTileController(_tileidx);
            if (tc != null)
                _show(tc.GetComponent<BuildingController>());
        });
    }

    void Notice_FortressDestroy(Notice_FortressDestroy _notice)
    {
        this.OnFortress(_notice.tileidx, bc =>
        {
            if (bc.level == 0)
                return;
            this.showing = true;
            bc.SetBreakBuild(this.ShowDone);
        });
    }

    void Notice_FortressCapture(Notice_FortressCapture _notice)
    {
        this.OnFortress(_notice.tileidx, bc =>
        {
            if (bc.level == 0)
                return;
            this.showing = true;
            bc.SetBuildColorChange(_notice.who, this.ShowDone);
        });
    }

    void Notice_FortressPowerChange(Notice_FortressPowerChange _notice)
    {
        this.OnFortress(_notice.tileidx, bc =>
        {
            bool red = Mine(bc.owner) == GameGUIManager.Instance.red_my_color;
            if (_notice.power > bc.power)
                bc.SetAttributeUp(red, _notice.power);
            else
                bc.SetAttributeDown(red, _notice.power);
        });
    }

    void Notice_CrewSkillUse(Notice_CrewSkillUse _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPageParam<int>("Ingame_Character_Skill", _notice.cidx, null);
            PageManager.Instance.GetPageGameObject("Ingame_Character_Skill").SendMessage(Mine(_notice.who) ? "PlaySkillCharacter_Me" : "PlaySkillCharacter_Other", _notice.lv);
            this.ShowPage("Ingame_Character_Skill");
        });
    }

    void Notice_BossReward(Notice_BossReward _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPage("Ingame_BossReward");
            this.ShowMoment();
        });
    }

    void Notice_EventCard(Notice_EventCard _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPageParamDele<string, string>("Ingame_EventCard", string.Empty, result => Util.Log(result));
            this.ShowMoment();
        });
    }

    /// <summary>
    /// The battle page, its dice made once a game before the first roll; its show ends when it
    /// closes.
    /// </summary>
    void OpenBattle<T>(T _ask)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPageParam<T>("Ingame_Battle", _ask, null);
            if (!this.diceSet)
            {
                PageManager.Instance.GetPageGameObject("Ingame_Battle").GetComponent<PageController_Ingame_Battle>().SetDice();
                this.diceSet = true;
            }
            this.ShowPage("Ingame_Battle");
        });
    }

    void Notice_RollCombatDiceForCaptainCombatAsk(Notice_RollCombatDiceForCaptainCombatAsk _notice)
    {
        this.OpenBattle(_notice);
    }

    void Notice_RollCombatDiceForSiegeWarAsk(Notice_RollCombatDiceForSiegeWarAsk _notice)
    {
        this.OpenBattle(_notice);
    }

    /// <summary>
    /// Rolls both sides' dice on the battle page; once both have stopped, the result plays.
    /// </summary>
    void RollBoth(CombatDice _mine, CombatDice _yours, DeleGenericNoParam _result)
    {
        GameObject page = PageManager.Instance.GetPageGameObject("Ingame_Battle");
        int rolling = 2;
        DeleGenericNoParam done = () => { if (--rolling == 0) _result(); };
        page.SendMessage("RollDiceFightMe_Cri", false);
        page.SendMessage("SetCompleteDeleMe", done);
        page.SendMessage("SetCompleteDeleYou", done);
        page.SendMessage("RollDiceFightMe", _mine.nums);
        page.SendMessage("RollDiceFightYou", _yours.nums);
    }

    void Notice_ReplyCaptainCombatAsk_Battle(Notice_ReplyCaptainCombatAsk_Battle _notice)
    {
        bool giver = Mine(_notice.giver.uid);
        CombatSide me = giver ? _notice.giver : _notice.receiver;
        CombatSide you = giver ? _notice.receiver : _notice.giver;
        CombatDice mine = giver ? _notice.giver_dice : _notice.receiver_dice;
        CombatDice yours = giver ? _notice.receiver_dice : _notice.giver_dice;
        PageController_Ingame_Battle battle = PageManager.Instance.GetPageGameObject("Ingame_Battle").GetComponent<PageController_Ingame_Battle>();
        this.RollBoth(mine, yours, () => battle.PlayResultDamagedMeYou(mine.ResultNo, yours.ResultNo, me.curHP, you.curHP, _notice.totdmg, this.ShowHealth));
    }

    void Notice_ReplySiegeWarAsk_Battle(Notice_ReplySiegeWarAsk_Battle _notice)
    {
        bool giver = Mine(_notice.giver.uid);
        PageController_Ingame_Battle battle = PageManager.Instance.GetPageGameObject("Ingame_Battle").GetComponent<PageController_Ingame_Battle>();
        this.RollBoth(giver ? _notice.giver_dice : _notice.receiver_dice, giver ? _notice.receiver_dice : _notice.giver_dice, () => battle.PlayResultFortress(_notice, this.ShowHealth));
    }

    /// <summary>
    /// Landed on an enemy fortress: fight it (true) or pay its toll (false).
    /// </summary>
    void Notice_SiegeWarAsk(Notice_SiegeWarAsk _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPageParamDele<Notice_SiegeWarAsk, bool>("Ingame_Battle_Tile_Ask", _notice, fight => WebSocketStateLobby.Instance.Request_SiegeWarAnswer(fight));
            this.ShowPage("Ingame_Battle_Tile_Ask");
        });
    }

    void Response_RollCombatDice(Response_RollCombatDice _res)
    {
    }

    void Response_SiegeWarAnswer(Response_SiegeWarAnswer _res)
    {
        WebSocketStateLobby.TakeAssets(_res.assetsUpdates);
    }

    void Notice_FreeMove(Notice_FreeMove _notice)
    {
        this.Show(() =>
        {
            PageManager.Instance.OpenPage("Ingame_FreeMove");
            this.ShowMoment();
        });
    }
}
