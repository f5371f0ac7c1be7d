/*
 * Shows a fortress battle pop-up for one map tile: each SetPageData overload takes its notice's
 * player uid and tile index and passes them to SetDisplay. SetDisplay looks up the tile's
 * controller and picks the fortress animation colour by whether that uid is the local player's. It
 * then turns on one of the four building instances made in Awake, two under each side's root.
 * ApplySkinBattle enables the level and skin children of the chosen attack building. Close and the
 * animation event OnCompleteAnimPage return the page to idle or ask PageManager to close it.
 */
using DLL_Common.Protocol.GameRoom;
using SkillEffectNotifications = DLL_Common.Protocol.GameRoom.SkillEffectNotifications;
using UnityEngine;

public class PageController_Ingame_Battle_Tile : PageController
{
    /// <summary>
    /// Main page animator on the "battle" child; Awake, Close, SetDisplay and PlayPage each restart
    /// one of its states on layer 0 from time 0.
    /// </summary>
    Animator anim;
    public GameObject goTileAttack_Me;
    public GameObject goTileAttackHeal_Me;
    public GameObject goTileAttack_You;
    public GameObject goTileAttackHeal_You;

    protected override void Awake()
    {
        base.Awake();

        // These two roots parent the four building instances: the "_Me" objects go under
        // Building_Root_me and the "_You" objects under Building_Root_other.
        var _trRootMe = Util.FindChildRecursive(this.gameObject.transform, "Building_Root_me");
        var _trRootOther = Util.FindChildRecursive(this.gameObject.transform, "Building_Root_other");

        // Both sides load the same attack prefab path, as do both attack-heal instances, so each
        // side gets its own copy of each prefab.
        var _nameAttackMe = "UI/Ingame/Unit/Building/TileBuilding_atack00";
        var _nameAttackOther = "UI/Ingame/Unit/Building/TileBuilding_atack00";

        goTileAttack_Me = ObjectLoader.Instance.MakeGO(_nameAttackMe);
        Util.AttachTransform(goTileAttack_Me, _trRootMe);

        goTileAttackHeal_Me = ObjectLoader.Instance.MakeGO("UI/Ingame/Unit/Building/TileBuilding_atackheal00");
        Util.AttachTransform(goTileAttackHeal_Me, _trRootMe);

        goTileAttack_You = ObjectLoader.Instance.MakeGO(_nameAttackOther);
        Util.AttachTransform(goTileAttack_You, _trRootOther);

        goTileAttackHeal_You = ObjectLoader.Instance.MakeGO("UI/Ingame/Unit/Building/TileBuilding_atackheal00");
        Util.AttachTransform(goTileAttackHeal_You, _trRootOther);

        anim = Util.FindChildRecursive(this.gameObject, "battle").GetComponent<Animator>();
        anim.Play("idle", 0, 0f);
    }

    /// <summary>
    /// Only records the page slot number; nothing is drawn until SetPageData or PlayPage runs.
    /// </summary>
    protected override void Open(int _pageCount)
    {
        PageCount = _pageCount;

    }

    public override void Close()
    {
        base.Close();
        // Resetting to idle after base.Close means the next show starts from the idle state rather
        // than from the last battle frame.
        anim.Play("idle", 0, 0f);
    }

    void SetPageData(Notice_FortressAttackInvader _notice)
    {
        // The fortress-attack notice passes its target's uid and the fortress tile index;
        // SetDisplay decides colours and sides from these two values.
        this.SetDisplay(_notice.target.idx, _notice.fortress.tileidx);
    }

    void SetPageData(SkillEffectNotifications.SNotice_SEN_PopUpCannon _notice)
    {
        // The cannon pop-up passes its who uid and fortress index in the same way.
        this.SetDisplay(_notice.who, _notice.fortidx);
    }

    /// <summary>
    /// When TileManager has no controller for the index, nothing is shown and the index is only
    /// logged. Otherwise the three tile flags are tested one after another rather than as else-if.
    /// If a tile had more than one flag set, the last matching block decides which building stays
    /// active and which idle animation plays.
    /// </summary>
    void SetDisplay(long _target, int _tileidx)
    {
        var _tc = TileManager.Instance.GetTileController(_tileidx);
        if (_tc == null)
        {
            Util.Log("Can't Find Match TileController      tileidx : " + _tileidx, LogOption.MyColor);
        }
        else
        {
            string _animName = string.Empty;

            // When the target uid is the local player's, the building under the other root (_You)
            // is shown and the colours are the reverse of the else branch. For example, with
            // red_my_color true this side plays battle_fort_blue and a blue_idle_ animation.
            if (_target == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
            {
                if (GameGUIManager.Instance.red_my_color)
                    anim.Play("battle_fort_blue", 0, 0f);
                else
                    anim.Play("battle_fort_red", 0, 0f);

                // An attack-heal tile gets no skin pass; only the heal building is switched on and
                // its animator played.
                if (_tc.attackHealTile == true)
                {
                    goTileAttack_Me.SetActive(false);
                    goTileAttackHeal_Me.SetActive(false);
                    goTileAttack_You.SetActive(false);
                    goTileAttackHeal_You.SetActive(true);

                    if (GameGUIManager.Instance.red_my_color)
                        _animName = "blue_idle_";
                    else
                        _animName = "red_idle_";

                    // Only level 2 selects the 02 idle; every other level, whether 0, 1 or above
                    // 2, falls back to 01. For example, red_my_color false with level 2 gives
                    // red_idle_02.
                    if (_tc.level == 2)
                        _animName += "02";
                    else
                        _animName += "01";

                    goTileAttackHeal_You.GetComponentInChildren<Animator>().Play(_animName, 0, 0f);
                }

                if (_tc.attackTile == true)
                {
                    goTileAttack_Me.SetActive(false);
                    goTileAttackHeal_Me.SetActive(false);
                    goTileAttack_You.SetActive(true);
                    goTileAttackHeal_You.SetActive(false);

                    // Passing false picks otherSkin_fortress and the Red_ colour child in
                    // ApplySkinBattle.
                    ApplySkinBattle(_tc, goTileAttack_You, false);

                    if (GameGUIManager.Instance.red_my_color)
                        _animName = "blue_idle_";
                    else
                        _animName = "red_idle_";

                    if (_tc.level == 2)
                        _animName += "02";
                    else
                        _animName += "01";

                    goTileAttack_You.GetComponentInChildren<Animator>().Play(_animName, 0, 0f);
                }

                // A heal tile is drawn with the same attack building and skin pass as an attack
                // tile.
                if (_tc.healTile == true)
                {
                    Util.Log("힐타일 임시공격 : ", LogOption.MyColor);

                    goTileAttack_Me.SetActive(false);
                    goTileAttackHeal_Me.SetActive(false);
                    goTileAttack_You.SetActive(true);
                    goTileAttackHeal_You.SetActive(false);
                    ApplySkinBattle(_tc, goTileAttack_You, false);

                    if (GameGUIManager.Instance.red_my_color)
                        _animName = "blue_idle_";
                    else
                        _animName = "red_idle_";

                    if (_tc.level == 2)
                        _animName += "02";
                    else
                        _animName += "01";

                    goTileAttack_You.GetComponentInChildren<Animator>().Play(_animName, 0, 0f);
                }
            }
            else
            {
                // The target is not the local player, so the fortress animation and the idle
                // prefix take the player's own colour, and the buildings under Building_Root_me
                // are used.
                if (GameGUIManager.Instance.red_my_color)
                    anim.Play("battle_fort_red", 0, 0f);
                else
                    anim.Play("battle_fort_blue", 0, 0f);

                if (_tc.attackHealTile == true)
                {
                    goTileAttack_Me.SetActive(false);
                    goTileAttackHeal_Me.SetActive(true);
                    goTileAttack_You.SetActive(false);
                    goTileAttackHeal_You.SetActive(false);

                    if (GameGUIManager.Instance.red_my_color)
                        _animName = "red_idle_";
                    else
                        _animName = "blue_idle_";

                    if (_tc.level == 2)
                        _animName += "02";
                    else
                        _animName += "01";

                    goTileAttackHeal_Me.GetComponentInChildren<Animator>().Play(_animName, 0, 0f);
                }

                if (_tc.attackTile == true)
                {
                    goTileAttack_Me.SetActive(true);
                    goTileAttackHeal_Me.SetActive(false);
                    goTileAttack_You.SetActive(false);
                    goTileAttackHeal_You.SetActive(false);

                    // Passing true selects playerSkin_fortress and the Blue_ colour child.
                    ApplySkinBattle(_tc, goTileAttack_Me, true);

                    if (GameGUIManager.Instance.red_my_color)
                        _animName = "red_idle_";
                    else
                        _animName = "blue_idle_";

                    if (_tc.level == 2)
                        _animName += "02";
                    else
                        _animName += "01";

                    goTileAttack_Me.GetComponentInChildren<Animator>().Play(_animName, 0, 0f);
                }

                if (_tc.healTile == true)
                {
                    Util.Log("힐타일 임시공격 : ", LogOption.MyColor);

                    goTileAttack_Me.SetActive(true);
                    goTileAttackHeal_Me.SetActive(false);
                    goTileAttack_You.SetActive(false);
                    goTileAttackHeal_You.SetActive(false);

                    ApplySkinBattle(_tc, goTileAttack_Me, true);
                    if (GameGUIManager.Instance.red_my_color)
                        _animName = "red_idle_";
                    else
                        _animName = "blue_idle_";

                    if (_tc.level == 2)
                        _animName += "02";
                    else
                        _animName += "01";

                    goTileAttack_Me.GetComponentInChildren<Animator>().Play(_animName, 0, 0f);
                }
            }
        }
    }


    public void PlayPage(bool _isRed)
    {
        // The caller chooses the colour here directly, without the uid check that SetDisplay
        // makes.
        if (_isRed)
            anim.Play("battle_fort_red", 0, 0f);
        else
            anim.Play("battle_fort_blue", 0, 0f);
    }

    //애니매이션 이벤트 호출
    void OnCompleteAnimPage(string _name)
    {
        // Fired by an animation event; any event name closes the page through PageManager, keyed
        // by this object's name.
        PageManager.Instance.ClosePage(this.gameObject.name);
    }


    /// <summary>
    /// Enables the skinned parts of an attack building for a tile that is an attack or heal tile;
    /// for any other tile it changes nothing. The skin index is the side's fortress skin when that
    /// is above zero, and otherwise 0, which leaves the child names without a skin suffix.
    /// </summary>
    void ApplySkinBattle(TileController _tc, GameObject _obj, bool _isMy)
    {
        var skinIdx = 0;

        if (_isMy == true && GameGUIManager.Instance.playerSkin_fortress > 0)
            skinIdx = GameGUIManager.Instance.playerSkin_fortress;

        if (_isMy == false && GameGUIManager.Instance.otherSkin_fortress > 0)
            skinIdx = GameGUIManager.Instance.otherSkin_fortress;


        string skinHead = string.Empty;
        string objName = string.Empty;
        string skinNum = string.Empty;



        // The level is prefixed with one zero, so 1 gives "01" and 2 gives "02". The lookups below
        // need the prefab to contain both Attack_base01 and Attack_base02 and a base named for the
        // tile's level.
        string levelNum = "0" + _tc.level.ToString();

        // For example, skin 0 leaves skinNum empty, so an enemy tile at level 2 enables
        // Attack_02_base_skin_00 and Red_attack_02_color_skin_00.
        if (skinIdx > 0)
            skinNum = "_" + skinIdx.ToString();

        Transform trBase = null;
        if (_tc.attackTile == true || _tc.healTile == true)
        {
            skinHead = "Attack_";
            objName = "attack_";
            // The base is the first child of "Attack_base" + level; e.g. level 1 with skin 3
            // enables "Attack_01_base_skin_00_3" and "Blue_attack_01_color_skin_00_3". What an
            // earlier show enabled, another level's base or its skin children, is hidden first.
            Util.FindChildRecursive(_obj, "Attack_base01").transform.GetChild(0).gameObject.SetActive(false);
            Util.FindChildRecursive(_obj, "Attack_base02").transform.GetChild(0).gameObject.SetActive(false);
            var goBase = Util.FindChildRecursive(_obj, "Attack_base" + levelNum).transform.GetChild(0).gameObject;
            trBase = goBase.transform;
            goBase.SetActive(true);
            // Every skin child under the base is hidden so that only the two named below stay
            // visible.
            for (int n = 0; n < trBase.childCount; ++n)
                trBase.GetChild(n).gameObject.SetActive(false);

            var skinName = skinHead + levelNum + "_base_skin_00" + skinNum;
            Util.FindChildRecursive(trBase.gameObject, skinName).SetActive(true);

            // The local side always uses the Blue_ colour child and the other side Red_, whatever
            // red_my_color says.
            if (_isMy == true)
            {
                skinName = "Blue_" + objName + levelNum + "_color_skin_00" + skinNum;
                Util.FindChildRecursive(trBase.gameObject, skinName).SetActive(true);
            }
            else
            {
                skinName = "Red_" + objName + levelNum + "_color_skin_00" + skinNum;
                Util.FindChildRecursive(trBase.gameObject, skinName).SetActive(true);
            }
        }
    }
}
