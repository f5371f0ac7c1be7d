/*
 * Runs the in-game dice battle popup for captain fights and fortress (siege) fights. Open plays
 * the intro, and a SetPageData overload builds both sides and starts a countdown bar. Pressing the
 * roll button sweeps a needle; releasing it, or letting the sweep finish, sends the needle angle
 * to InGameManager. Server results then arrive through PlayResultDamagedMeYou or
 * PlayResultFortress, which store dice, damage and HP and drive the battle animator. Animation
 * events come back through dice_damage, dice_disappear and OnCompleteAnimPage, and the "disappear"
 * event closes the page. Close then invokes the stored completion delegate exactly once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using DLL_Common.Protocol.GameRoom;
using DLL_DataTables.InGames;

public class PageController_Ingame_Battle : PageControllerPopupYesNo
{
	private UILabel lbDamage_Me;
	private UILabel lbDamage_Other;

	private Animator anim_battle;
	private Animator anim_roll;
	private Animator anim_timer;

	private Transform trMe;
	private Transform trYou;
	private Transform trMeBuilding;
	private Transform trYouBuilding;

	private GameObject goTileHeal_Me;
	private GameObject goTileAttack_Me;
	private GameObject goTileAttackHeal_Me;
	private GameObject goCap_Me;
	private GameObject go_Me;

	private GameObject goTileHeal_You;
	private GameObject goTileAttack_You;
	private GameObject goTileAttackHeal_You;
	private GameObject goCap_You;
	private GameObject go_You;

	/// <summary>
	/// Per side, index 0 is the main die sized by that side's die maximum, index 1 an extra
	/// six-sided die and index 2 an extra eight-sided die; SetDice fills them in that order and the
	/// roll methods depend on it.
	/// </summary>
	public List<DiceController_Animator> dice_me = new List<DiceController_Animator>();
	public List<DiceController_Animator> dice_you = new List<DiceController_Animator>();
	private TweenRotation twrRoll;

	/// <summary>
	/// Number of dice still animating for each side; CompleteBattleMe/You count down from the
	/// number of values rolled.
	/// </summary>
	int countCompleteDice_Me = 0;
	int countCompleteDice_You = 0;

	/// <summary>
	/// Sound IDs played for the winning side in ProcessPlayResult; in a siege fight only the side
	/// of the player in the notice's who field gets one.
	/// </summary>
	string win_sound_me = string.Empty;
	string win_sound_you = string.Empty;

	/// <summary>
	/// Last results from the server: dice totals per side and the damage shown on both labels and
	/// applied by dice_damage.
	/// </summary>
	int result_dice_me = 0;
	int result_dice_you = 0;
	int result_dmg = 0;

	private int meGold = 1000;
	private int youGold = 1000;

	private Transform trEffectDamagedOther1;
	private Transform trEffectDamagedOther2;
	private Transform trEffectDamagedMe1;
	private Transform trEffectDamagedMe2;

	/// <summary>
	/// Names of the buff finish effects set by SetBuffMe/SetBuffOther; when either is non-empty,
	/// SetEffectDamaged shows them in place of the plain crush effect. Open clears both.
	/// </summary>
	private string effectNameBuffMe = string.Empty;
	private string effectNameBuffOther = string.Empty;

	/// <summary>
	/// Stays none until a SetPageData overload runs; OnClickRoll sends nothing to the server while
	/// it is none.
	/// </summary>
	public enum BattleType
	{
		none = 0,
		captain,
		fotress
	}

	public BattleType battle_type;

	private GameObject goPassParticle;
	private UISlider slider_pass;
	private float pass_time;
	/// <summary>
	/// Countdown tween that drains slider_pass from 1 to 0; it is killed on press, open and hide so
	/// OnPassTimeout does not fire after the player has acted.
	/// </summary>
	private Tweener twPass;

	private BoxCollider bcBattleRoll;
	/// <summary>
	/// Tutorial step cloned from the notice and held until the "appear" animation ends, when it is
	/// shown on the roll button and then cleared.
	/// </summary>
	private TutoStepDesc tuto_desc = null;

	/// <summary>
	/// Caches children by name and wires the roll button and needle tween to this page, so a
	/// missing child fails here rather than during a fight.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		battle_type = BattleType.none;

		lbDamage_Me = Util.FindChildRecursive(gameObject, "Label_Damage_Me").GetComponent<UILabel>();
		lbDamage_Other = Util.FindChildRecursive(gameObject, "Label_Damage_Other").GetComponent<UILabel>();

		anim_battle = Util.FindChildRecursive(gameObject, "battle").GetComponent<Animator>();
		anim_roll = Util.FindChildRecursive(gameObject, "roll").GetComponent<Animator>();
		anim_timer = Util.FindChildRecursive(gameObject, "timer").GetComponent<Animator>();

		// The animator's event listener is pointed at this page, which is how dice_damage,
		// dice_disappear and OnCompleteAnimPage receive its events.
		anim_battle.gameObject.GetComponent<AnimEventListener>().parent = gameObject;

		trMe = Util.FindChildRecursive(gameObject.transform, "Mask_me_captain");
		trYou = Util.FindChildRecursive(gameObject.transform, "Mask_other_captain");
		trMeBuilding = Util.FindChildRecursive(gameObject.transform, "Building_Root_me");
		trYouBuilding = Util.FindChildRecursive(gameObject.transform, "Building_Root_other");

		go_Me = Util.FindChildRecursive(gameObject, "Container_me_blue");
		go_You = Util.FindChildRecursive(gameObject, "Container_other_red");

		go_Me.SetActive(true);
		go_You.SetActive(true);

		bcBattleRoll = Util.FindChildRecursive(gameObject, "Button_Battl_Roll").GetComponent<BoxCollider>();

		// The trigger's lists are cleared before adding, so each press or release event calls
		// OnPress/OnRelease once.
		UIEventTrigger et_roll = Util.FindChildRecursive(gameObject, "Button_Battl_Roll").AddComponent<UIEventTrigger>();
		EventDelegate ed = new EventDelegate(this, "OnPress");
		et_roll.onPress.Clear();
		et_roll.onPress.Add(ed);
		
		ed = new EventDelegate(this, "OnRelease");
		et_roll.onRelease.Clear();
		et_roll.onRelease.Add(ed);

		twrRoll = Util.FindChildRecursive(gameObject, "Needle_dummy_battle").GetComponent<TweenRotation>();

		// When the needle sweep runs to its end without a release, OnFishdedRoll sends the roll
		// automatically.
		ed = new EventDelegate(this, "OnFishdedRoll");
		twrRoll.onFinished.Clear();
		twrRoll.onFinished.Add(ed);

		// Puts the needle at its start angle and stops the tween so it does not spin until the
		// button is pressed.
		twrRoll.value = Quaternion.Euler(twrRoll.from);
		twrRoll.enabled = false;

		trEffectDamagedOther1 = Util.FindChildRecursive(Util.FindChildRecursive(gameObject, "other"), "FX_fight_crush_01").transform;
		trEffectDamagedOther2 = Util.FindChildRecursive(Util.FindChildRecursive(gameObject, "other"), "FX_fight_crush_02").transform;
		trEffectDamagedMe1 = Util.FindChildRecursive(Util.FindChildRecursive(gameObject, "me"), "FX_fight_crush_01").transform;
		trEffectDamagedMe2 = Util.FindChildRecursive(Util.FindChildRecursive(gameObject, "me"), "FX_fight_crush_02").transform;
		
		goPassParticle = Util.FindChildRecursive(gameObject, "FX_roll_spark");
		slider_pass = Util.FindChildRecursive(gameObject, "ProgressBar_Timer").GetComponent<UISlider>();

		pass_time = 10.0f;
	}

	/// <summary>
	/// Builds the three dice per side and hides them. For example, with dice_max_me 8 the main die
	/// of my side is an eight-sided prefab under Dummy_Me, and the extra six- and eight-sided dice
	/// both sit under Dummy_Me_2. Each new die is appended, so index 0 to 2 match this layout only
	/// after the first call. Dice are hidden by scaling their parent to zero, and the roll methods
	/// undo that by scaling it to 0.5.
	/// </summary>
	public void SetDice()
	{
		GameObject obj_me = null;
		GameObject obj_you = null;
		
		if(GameGUIManager.Instance.dice_max_me == 6)
		{
			obj_me = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice6) as GameObject;
		}
		if(GameGUIManager.Instance.dice_max_me == 8)
		{
			obj_me = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice8) as GameObject;
		}

		if(GameGUIManager.Instance.dice_max_you == 6)
		{
			obj_you = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice6) as GameObject;
		}
		if(GameGUIManager.Instance.dice_max_you == 8)
		{
			obj_you = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice8) as GameObject;
		}

		Util.AttachTransform(obj_me, Util.FindChildRecursive(this.gameObject, "Dummy_Me").transform);
		Util.AttachTransform(obj_you, Util.FindChildRecursive(this.gameObject, "Dummy_You").transform);
		
		dice_me.Add(obj_me.GetComponent<DiceController_Animator>());
		dice_you.Add(obj_you.GetComponent<DiceController_Animator>());
		
		GameObject obj_me2 = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice6) as GameObject;
		Util.AttachTransform(obj_me2, Util.FindChildRecursive(this.gameObject, "Dummy_Me_2").transform);
		
		GameObject obj_me3 = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice8) as GameObject;
		Util.AttachTransform(obj_me3, Util.FindChildRecursive(this.gameObject, "Dummy_Me_2").transform);
		
		GameObject obj_you2 = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice6) as GameObject;
		Util.AttachTransform(obj_you2, Util.FindChildRecursive(this.gameObject, "Dummy_You_2").transform);
		
		GameObject obj_you3 = GameObject.Instantiate(GameGUIManager.Instance.pre_battle_dice8) as GameObject;
		Util.AttachTransform(obj_you3, Util.FindChildRecursive(this.gameObject, "Dummy_You_2").transform);
		
		dice_me.Add(obj_me2.GetComponent<DiceController_Animator>());
		dice_me.Add(obj_me3.GetComponent<DiceController_Animator>());
		
		dice_you.Add(obj_you2.GetComponent<DiceController_Animator>());
		dice_you.Add(obj_you3.GetComponent<DiceController_Animator>());
		
		foreach(DiceController_Animator obj in dice_me)
		{
			obj.transform.parent.localScale = Vector3.zero;
			obj.HideDice();
		}
		
		foreach(DiceController_Animator obj in dice_you)
		{
			obj.transform.parent.localScale = Vector3.zero;
			obj.HideDice();
		}
	}

	public void SetBuffDice(int _dice)
	{
	}

	/// <summary>
	/// Passing true disables the roll button's collider so it ignores further presses until Open
	/// unlocks it.
	/// </summary>
	private void Lock(bool onOff)
	{
		bcBattleRoll.enabled = !onOff;
	}

	/// <summary>
	/// Called when the needle tween completes; it locks the button and submits the final angle, the
	/// same as a release.
	/// </summary>
	void OnFishdedRoll()
	{
		Lock(true);

		twrRoll.enabled = false;

		OnClickRoll(twrRoll.value.eulerAngles.z);

	}
	/// <summary>
	/// Restarts the needle sweep from its start angle. It also stops the countdown tween so
	/// OnPassTimeout cannot hide the roll mid-press, and turns off the ticking timer sound.
	/// </summary>
	public void OnPress()
	{
		twrRoll.ResetToBeginning();
		twrRoll.enabled = true;
		twrRoll.PlayForward();

		goPassParticle.SetActive(false);
		
		twPass.Kill();
		
		SoundManager.Instance.PlayEffect_ID("EF_13", false, false);
		SoundManager.Instance.PlayEffectTimer_Off();
	}
	
	public void OnRelease()
	{
		// Ignores releases when the needle is not running, for example after OnFishdedRoll has
		// already sent the roll, so one press never submits twice.
		if(!twrRoll.enabled)
			return;

		Lock(true);

		twrRoll.enabled = false;

		OnClickRoll(twrRoll.value.eulerAngles.z);
	}
	

	/// <summary>
	/// Resets per-fight state before each opening: buff effect names, needle angle and dice
	/// counters. It then replays the "appear" animation from its first frame and unlocks the roll
	/// button. Captain objects made earlier are kept, see InitBattleGUI.
	/// </summary>
	protected override void Open(int _pageCount)
	{
		effectNameBuffMe = string.Empty;
		effectNameBuffOther = string.Empty;

		twrRoll.value = Quaternion.Euler(twrRoll.from);

		countCompleteDice_Me = 0;
		countCompleteDice_You = 0;

		PageCount = _pageCount;

		twPass.Kill();

		anim_battle.Play("appear", 0, 0);

		Lock(false);
	}

	/// <summary>
	/// Tween callback for the countdown; the value falls linearly from 1 to 0 over the notice's
	/// timeout.
	/// </summary>
	void DoingPassTimer(float _value)
	{
		slider_pass.value = _value;
	}

	/// <summary>
	/// When the countdown runs out, the roll panel is hidden only if the page is still shown in the
	/// hierarchy.
	/// </summary>
	void OnPassTimeout()
	{
		if(gameObject.activeInHierarchy)
		{
			HideRoll();
		}
	}

	/// <summary>
	/// Animation event that hides the loser's dice: "blue" hides mine, "red" the other side's, and
	/// "draw" both sides.
	/// </summary>
	public void dice_disappear(string _name)
	{
		if(_name.Equals("blue"))
		{
			foreach(DiceController_Animator obj in dice_me)
			{
				obj.transform.parent.localScale = Vector3.zero;
				obj.HideDice();
			}
		}
		
		if(_name.Equals("red"))
		{
			foreach(DiceController_Animator obj in dice_you)
			{
				obj.transform.parent.localScale = Vector3.zero;
				obj.HideDice();
			}
		}

		if(_name.Equals("draw"))
		{
			foreach(DiceController_Animator obj in dice_me)
			{
				obj.transform.parent.localScale = Vector3.zero;
				obj.HideDice();
			}
			
			foreach(DiceController_Animator obj in dice_you)
			{
				obj.transform.parent.localScale = Vector3.zero;
				obj.HideDice();
			}
		}
	}

	/// <summary>
	/// Set by the PlayResult methods to tell dice_damage which side loses HP.
	/// </summary>
	bool damaged_me = false;
	bool damaged_you = false;
	bool damaged_gold = false;

	/// <summary>
	/// Animation event that applies result_dmg to the side flagged as damaged. "red" only acts when
	/// damaged_you is set and "blue" only when damaged_me is set. After the health call, a health
	/// of zero or less turns slow motion on if a captain-fight completion delegate is waiting,
	/// otherwise off. The hit sound plays for every event name.
	/// </summary>
	public void dice_damage(string _name)
	{
		if(_name.Equals("red") && damaged_you)
		{
			InGameManager.Instance.SetHealthYouDown(InGameManager.Instance.yourHealth, result_dmg, null, false);

			if(InGameManager.Instance.yourHealth <= 0)
			{
				if(deleCompleteCaptainFight != null)
				{
					GameGUIManager.Instance.SetSlow(true);
				}
				else
				{
					GameGUIManager.Instance.SetSlow(false);
				}
			}

		}
		
		if(_name.Equals("blue") && damaged_me)
		{
			InGameManager.Instance.SetHealthMeDown(InGameManager.Instance.myHealth, result_dmg, null, false);

			if(InGameManager.Instance.myHealth <= 0)
			{
				if(deleCompleteCaptainFight != null)
				{
					GameGUIManager.Instance.SetSlow(true);
				}
				else
				{
					GameGUIManager.Instance.SetSlow(false);
				}
			}
		}

		SoundManager.Instance.PlayEffect_ID("EF_226", false, false);
	}

	/// <summary>
	/// After the base close, runs whichever completion delegate is set and clears it, so the
	/// caller's continuation runs once per fight even if Close is called again. The needle tween is
	/// stopped so it cannot fire OnFishdedRoll while hidden.
	/// </summary>
	public override void Close()
	{
		base.Close();

		if(deleCompleteCaptainFight != null)
		{
			deleCompleteCaptainFight();
			deleCompleteCaptainFight = null;
		}
		if(deleCompleteFortressFight != null)
		{
			deleCompleteFortressFight();
			deleCompleteFortressFight = null;
		}

		twrRoll.enabled = false;
	}

	public override void PageRefresh(string _name)
	{
	}
	
	void SetPageData(string _result)
	{
		Debug.Log(_result);
	}
    /// <summary>
    /// Rebuilds the fortress building objects for both sides on every call, discarding the old
    /// ones, and hides them along with both side containers. Captains are created only when their
    /// field is null, so they are made once and reused across fights. A captain is placed under a
    /// child of its mask named after its captain ID if one exists, else under the mask itself. The
    /// idle sort order is PageCount * 100 + 4; for example PageCount 2 gives 204. Both captains end
    /// hidden; SetDisplay turns on the ones it needs.
    /// </summary>
    private void InitBattleGUI()
    {
        string building_prefab_me_h = "UI/Ingame/Unit/Building/TileBuilding_heal00";
        string building_prefab_me_a = "UI/Ingame/Unit/Building/TileBuilding_atack00";
        string building_prefab_you_h = "UI/Ingame/Unit/Building/TileBuilding_heal00";
        string building_prefab_you_a = "UI/Ingame/Unit/Building/TileBuilding_atack00";

        NGUITools.DestroyChildren(trMeBuilding);
        NGUITools.DestroyChildren(trYouBuilding);

        goTileHeal_Me = ObjectLoader.Instance.MakeGO(building_prefab_me_h);
        Util.AttachTransform(goTileHeal_Me, trMeBuilding);

        goTileAttack_Me = ObjectLoader.Instance.MakeGO(building_prefab_me_a);
        Util.AttachTransform(goTileAttack_Me, trMeBuilding);
        goTileAttackHeal_Me = ObjectLoader.Instance.MakeGO("UI/Ingame/Unit/Building/TileBuilding_atackheal00");
        Util.AttachTransform(goTileAttackHeal_Me, trMeBuilding);

        goTileHeal_You = ObjectLoader.Instance.MakeGO(building_prefab_you_h);
        Util.AttachTransform(goTileHeal_You, trYouBuilding);

        goTileAttack_You = ObjectLoader.Instance.MakeGO(building_prefab_you_a);
        Util.AttachTransform(goTileAttack_You, trYouBuilding);
        goTileAttackHeal_You = ObjectLoader.Instance.MakeGO("UI/Ingame/Unit/Building/TileBuilding_atackheal00");
        Util.AttachTransform(goTileAttackHeal_You, trYouBuilding);

        goTileHeal_Me.SetActive(false);
        goTileAttack_Me.SetActive(false);
        goTileAttackHeal_Me.SetActive(false);
        go_Me.SetActive(false);
        goTileHeal_You.SetActive(false);
        goTileAttack_You.SetActive(false);
        goTileAttackHeal_You.SetActive(false);
        go_You.SetActive(false);


        if (null == goCap_Me)
        {
            string captain_prefab_me = "UI/Ingame/Unit/Captain/Spine/Captain_" + GameGUIManager.Instance.capID_Me.ToString() + "_Me";
            goCap_Me = ObjectLoader.Instance.MakeGO(captain_prefab_me);
            Transform trp_me_skill_target = Util.FindChildRecursive(trMe, GameGUIManager.Instance.capID_Me.ToString());
            if (trp_me_skill_target != null)
            {
                Util.AttachTransform(goCap_Me, trp_me_skill_target);
            }
            else
            {
                Util.AttachTransform(goCap_Me, trMe);
            }
            AnimController c1 = goCap_Me.GetComponent<AnimController>();
            c1.InitAnim("idle", true, (PageCount * 100) + 4);
        }
        if (null == goCap_You)
        {
            string captain_prefab_you = "UI/Ingame/Unit/Captain/Spine/Captain_" + GameGUIManager.Instance.capID_You.ToString() + "_You";
            goCap_You = ObjectLoader.Instance.MakeGO(captain_prefab_you);
            Transform trp_you_skill_target = Util.FindChildRecursive(trYou, GameGUIManager.Instance.capID_You.ToString());
            if (trp_you_skill_target != null)
            {
                Util.AttachTransform(goCap_You, trp_you_skill_target);
            }
            else
            {
                Util.AttachTransform(goCap_You, trYou);
            }
            AnimController c2 = goCap_You.GetComponent<AnimController>();
            c2.InitAnim("idle", true, (PageCount * 100) + 4);
        }

        goCap_Me.SetActive(false);
        goCap_You.SetActive(false);
    }
	/// <summary>
	/// Sets up a siege fight. It builds the display, then shows the spark and starts a linear
	/// countdown from 1 to 0 over _notice.timeout seconds that ends in OnPassTimeout. When the
	/// notice carries a tutorial step, the step is cloned for the "appear" event, the tutorial
	/// popup is closed and the timer object is hidden.
	/// </summary>
	void SetPageData(Notice_RollCombatDiceForSiegeWarAsk _notice)
	{
		battle_type = BattleType.fotress;

		SetDisplay(_notice);

		goPassParticle.SetActive(true);

		slider_pass.value = 1;
		twPass = DOVirtual.Float(1.0f, 0.0f, _notice.timeout, DoingPassTimer).SetEase(Ease.Linear);		
		twPass.OnComplete(OnPassTimeout);


        tuto_desc = null;
        if (_notice.tuto != null)
        {
            tuto_desc = UtilEX.Clone(_notice.tuto);
            PageManager.Instance.ClosePage("Popup_Tutorial");

            Util.FindChildRecursive(gameObject, "timer").SetActive(false);
        }
	}

	/// <summary>
	/// Captain-fight version of the setup; it differs only in the battle type and in showing both
	/// captains through its SetDisplay.
	/// </summary>
	void SetPageData(Notice_RollCombatDiceForCaptainCombatAsk _notice)
	{
        battle_type = BattleType.captain;

		SetDisplay(_notice);
		
		goPassParticle.SetActive(true);
		
		slider_pass.value = 1;
		twPass = DOVirtual.Float(1.0f, 0.0f, _notice.timeout, DoingPassTimer).SetEase(Ease.Linear);
		twPass.OnComplete(OnPassTimeout);

        tuto_desc = null;
        if (_notice.tuto != null)
        {
            tuto_desc = UtilEX.Clone(_notice.tuto);
            PageManager.Instance.ClosePage("Popup_Tutorial");

            Util.FindChildRecursive(gameObject, "timer").SetActive(false);
        }
	}
	
	/// <summary>
	/// A captain fight shows both captains and containers and gives each side its own captain win
	/// sound.
	/// </summary>
	void SetDisplay(Notice_RollCombatDiceForCaptainCombatAsk _notice)
	{
		InitBattleGUI();

		goCap_Me.SetActive(true);
		goCap_You.SetActive(true);
		go_Me.SetActive(true);
		go_You.SetActive(true);

		win_sound_me = GameGUIManager.Instance.capWinSoundID_Me;
		win_sound_you = GameGUIManager.Instance.capWinSoundID_You;
	}

	/// <summary>
	/// Callbacks run once when every die of a side has finished rolling; each is cleared after it
	/// runs.
	/// </summary>
	DeleGenericNoParam deleCompleteDiceMe;
	DeleGenericNoParam deleCompleteDiceYou;
	void SetCompleteDeleMe(DeleGenericNoParam _dele)
	{
		deleCompleteDiceMe = _dele;
	}
	void SetCompleteDeleYou(DeleGenericNoParam _dele)
	{
		deleCompleteDiceYou = _dele;
	}

	/// <summary>
	/// Lays out a siege fight from the side of the player whose uid matches _notice.who. That
	/// player's captain is shown against the opponent's building copy on the tile. The building is
	/// chosen by the tile flags checked in order heal, attack-heal and attack, so a later true flag
	/// overrides an earlier one; a tile flagged both heal and attack gets the attack building. The
	/// idle animation name comes from the tile level and red_my_color, and only levels 1 and 2 get
	/// a name.
	/// </summary>
	void SetDisplay(Notice_RollCombatDiceForSiegeWarAsk _notice)
	{
		bool me = _notice.who == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid;
		
		if(me)
		{
			win_sound_me = GameGUIManager.Instance.capWinSoundID_Me;
			win_sound_you = string.Empty;
		}
		else
		{
			win_sound_me = string.Empty;
			win_sound_you = GameGUIManager.Instance.capWinSoundID_You;
		}

		
		InitBattleGUI();
		
		go_Me.SetActive(true);
		go_You.SetActive(true);
		
		TileController tc = TileManager.Instance.GetTileController(_notice.tile);
		GameObject goTile = null;
		
		
		// Without a tile controller the method stops here, leaving both containers shown but no
		// building.
		if(tc == null)
		{
			Util.Log("Can't Find TileController", LogOption.Error, "FF0000");
			return;
		}
		
		string strAni = string.Empty;
		
		if(me)
		{
			goCap_Me.SetActive(true);
			
			if(tc.healTile) goTile = goTileHeal_You;
			if(tc.attackHealTile) goTile = goTileAttackHeal_You;
			if(tc.attackTile) goTile = goTileAttack_You;

			ApplySkinBattle(tc, goTile, !me);

			if(GameGUIManager.Instance.red_my_color)
			{
				if(tc.level == 1)strAni = "blue_idle_01";
				if(tc.level == 2)strAni = "blue_idle_02";
				
			}
			else
			{
				if(tc.level == 1)strAni = "red_idle_01";
				if(tc.level == 2)strAni = "red_idle_02";
			}
		}
		else
		{
			// When the other player acts, my building copy is shown and ApplySkinBattle gets true,
			// so it uses the blue parts and my fortress skin.
			goCap_You.SetActive(true);
			
			if(tc.healTile) goTile = goTileHeal_Me;
			if(tc.attackHealTile) goTile = goTileAttackHeal_Me;
			if(tc.attackTile) goTile = goTileAttack_Me;

			ApplySkinBattle(tc, goTile, !me);

			if(GameGUIManager.Instance.red_my_color)
			{
				if(tc.level == 1)strAni = "red_idle_01";
				if(tc.level == 2)strAni = "red_idle_02";
			}
			else
			{
				if(tc.level == 1)strAni = "blue_idle_01";
				if(tc.level == 2)strAni = "blue_idle_02";
			}
		}
		
		goTile.SetActive(true);
		goTile.GetComponentInChildren<Animator>().Play(strAni, 0, 0);
	}
	
	/// <summary>
	/// Converts the needle's z angle from 0 to 360 into a signed angle from -180 to 180 before
	/// sending it. For example, 350 becomes -10 and 90 stays 90. The value goes to the captain or
	/// fortress roll request matching battle_type.
	/// </summary>
	void OnClickRoll(float _gagebar)
	{
		float t_value = _gagebar;
		if(t_value > 180) t_value -= 360;
		
        if (battle_type == BattleType.captain)
        {
            InGameManager.Instance.FightCaptainRollDice(t_value);
        }

        if (battle_type == BattleType.fotress)
        {
            InGameManager.Instance.FightFortressRollDice(t_value);
        }
	}

	/// <summary>
	/// Ends the roll phase: it turns off the tutorial if one exists, plays the roll panel's
	/// "disappear" animation, stops the countdown and silences the timer sound.
	/// </summary>
	void HideRoll()
	{
        if(null != GameGUIManager.Instance.tutorial)
        {
            GameGUIManager.Instance.tutorial.SetTutorialOff();
        }        
        anim_roll.Play("disappear", 0, 0);

        twPass.Kill();
        SoundManager.Instance.PlayEffectTimer_Off();
	}

	/// <summary>
	/// Shows a crush effect on the loser's side, using the heavier effect 02 when the winning total
	/// is above half of dice_max. With dice_max 12 the threshold is 6 by integer division, so a 7
	/// beating a 3 gives effect 02 and a 5 beating a 3 gives effect 01. A draw shows no effect. If
	/// the page is inactive, the coroutine cannot start, so the page goes straight to its closing
	/// steps.
	/// </summary>
	void PlayResult(int _me, int _you)
	{
		if(_me > _you)
		{
			if(_me > (GameGUIManager.Instance.dice_max / 2))
			{
				SetEffectDamaged(trEffectDamagedOther2, effectNameBuffMe, effectNameBuffOther, "FX_fight_crush_02");
			}
			else
			{
				SetEffectDamaged(trEffectDamagedOther1, effectNameBuffMe, effectNameBuffOther, "FX_fight_crush_01");
			}
		}
		if(_me < _you)
		{
			if(_you > (GameGUIManager.Instance.dice_max / 2))
			{
				SetEffectDamaged(trEffectDamagedMe2, effectNameBuffMe, effectNameBuffOther, "FX_fight_crush_02");
			}
			else
			{
				SetEffectDamaged(trEffectDamagedMe1, effectNameBuffMe, effectNameBuffOther, "FX_fight_crush_01");
			}
		}

		if(gameObject.activeInHierarchy)
		{
			StartCoroutine(ProcessPlayResult(_me, _you));
		}
		else
		{
			OnDisappearEnd();
		}
	}

	/// <summary>
	/// With no buff names it shows the plain crush effect. Otherwise it shows each non-empty buff
	/// finish effect, with my buff one sort step above the other's. The sort order is offset by
	/// PageCount so stacked pages layer in order.
	/// </summary>
	void SetEffectDamaged(Transform _tr, string _buffMe, string _buffYou, string _damaged)
	{
		if(string.IsNullOrEmpty(_buffMe) && string.IsNullOrEmpty(_buffYou))
		{
			Util.ShowSkillEffect(_damaged, _tr, baseCount + (PageCount * basePer + 80), null);
		}
		else
		{
			if(!string.IsNullOrEmpty(_buffMe))
			{
				Util.ShowSkillEffect_BattleBuff(_buffMe, _tr, baseCount + (PageCount * basePer + 81), null);
			}
			if(!string.IsNullOrEmpty(_buffYou))
			{
				Util.ShowSkillEffect_BattleBuff(_buffYou, _tr, baseCount + (PageCount * basePer + 80), null);
			}
		}
	}
	
	/// <summary>
	/// Feeds both dice totals to the animator as damage_b and damage_r, then plays the winner's
	/// attack state with its win sound. A draw plays the draw state with no sound. The animator's
	/// events then drive damage, dice hiding and closing.
	/// </summary>
	IEnumerator ProcessPlayResult(int _me, int _you)
	{
		anim_battle.SetInteger("damage_b", _me);
		anim_battle.SetInteger("damage_r", _you);
		
		if(_me > _you)
		{
			anim_battle.Play("battle_attack_blue");
			
			SoundManager.Instance.PlayEffect_ID(win_sound_me, false, true);
		}
		
		if(_me < _you)
		{
			anim_battle.Play("battle_attack_red");
			
			SoundManager.Instance.PlayEffect_ID(win_sound_you, false, true);
		}
		
		if(_me == _you)
		{
			anim_battle.Play("battle_attack_draw");
		}
		
		yield return null;
	}

	DeleGenericNoParam deleCompleteCaptainFight;
	DeleGenericNoParam deleCompleteFortressFight;
	int fightMoney = 0;

    /// <summary>
    /// Captain-fight result. It stores the dice, damage and server HP values, writes the HP values
    /// into InGameManager and shows the damage on both labels. Only the lower roller is flagged for
    /// damage; a draw flags no one. The delegate is held until Close.
    /// </summary>
    public void PlayResultDamagedMeYou(int _me, int _you, int _meHP, int _youHP, int _dmg, DeleGenericNoParam _dele)
	{
		deleCompleteCaptainFight = _dele;

		result_dice_me = _me;
		result_dice_you = _you;
		result_dmg = _dmg;

		InGameManager.Instance.myHealth = _meHP;
		InGameManager.Instance.yourHealth = _youHP;

		lbDamage_Me.text = _dmg.ToString();
		lbDamage_Other.text = _dmg.ToString();

		damaged_me = false;
		damaged_you = false;
		damaged_gold = false;

		if(_me < _you)
		{
			damaged_me = true;
		}
		if(_me > _you)
		{
			damaged_you = true;
		}

		PlayResult(_me, _you);
	}

	public void PlayResultFortress(Notice_ReplySiegeWarAsk_Battle _notice, DeleGenericNoParam _dele)
	{
		deleCompleteFortressFight = _dele;

		damaged_me = false;
		damaged_you = false;
		damaged_gold = false;

		if(_notice.giver.uid == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
		{
			result_dice_me = _notice.giver_dice.ResultNo;
			result_dice_you = _notice.receiver_dice.ResultNo;
			result_dmg = _notice.totdmg;
			
			InGameManager.Instance.myHealth = _notice.giver.curHP;
			InGameManager.Instance.yourHealth = _notice.receiver.curHP;

			if(result_dice_me < result_dice_you)
			{
				damaged_me = true;
			}
		}
		else
		{
			result_dice_me = _notice.receiver_dice.ResultNo;
			result_dice_you = _notice.giver_dice.ResultNo;
			result_dmg = _notice.totdmg;
			
			InGameManager.Instance.myHealth = _notice.receiver.curHP;
			InGameManager.Instance.yourHealth = _notice.giver.curHP;


			if(result_dice_me > result_dice_you)
			{
				damaged_you = true;
			}
		}

		lbDamage_Me.text = _notice.totdmg.ToString();
		lbDamage_Other.text = _notice.totdmg.ToString();

		PlayResult(result_dice_me, result_dice_you);
	}

	/// <summary>
	/// Rolls my dice from the server's list, with the counter set to the number of values. The
	/// first value always goes to die 0. A second value up to 6 goes to the six-sided die at index
	/// 1, and a value of 7 or 8 goes to the eight-sided die at index 2. For example, [5, 8] rolls
	/// die 0 to 5 and die 2 to 8 with a counter of 2. Values beyond the second are not shown.
	/// </summary>
	void RollDiceFightMe(List<int> _diceNumList)
	{
		countCompleteDice_Me = _diceNumList.Count;

		dice_me[0].ShowDice();
		dice_me[0].transform.parent.localScale = Vector3.one * 0.5f;
		dice_me[0].RollDice_Me(_diceNumList[0], false, CompleteBattleMe);

		if(countCompleteDice_Me > 1)
		{
			if(_diceNumList[1] < 7)
			{
				dice_me[1].ShowDice();
				dice_me[1].transform.parent.localScale = Vector3.one * 0.5f;
				dice_me[1].RollDice_Me(_diceNumList[1], false, CompleteBattleMe);
			}
			if(6 < _diceNumList[1] && _diceNumList[1] < 9)
			{
				dice_me[2].ShowDice();
				dice_me[2].transform.parent.localScale = Vector3.one * 0.5f;
				dice_me[2].RollDice_Me(_diceNumList[1], false, CompleteBattleMe);
			}
		}

		if(GameGUIManager.Instance.dice_max == 12)
		{
			SoundManager.Instance.PlayEffect_RollDice();
		}
		else
		{
			SoundManager.Instance.PlayEffect_RollDice();
		}
	}

	/// <summary>
	/// A roll that is not critical simply ends the roll phase. A critical roll replays the roll
	/// panel in its "battle_roll_even" state, turns the tutorial off and plays its sound.
	/// </summary>
	void RollDiceFightMe_Cri(bool _cri)
	{
		if(!_cri)
		{
			HideRoll();

			return;
		}

		anim_roll.Play("battle_roll_even", 0, 0);

		if(null != GameGUIManager.Instance.tutorial)
		{
			GameGUIManager.Instance.tutorial.SetTutorialOff();
		}

		SoundManager.Instance.PlayEffect_ID("EF_224", false, false);
	}

	/// <summary>
	/// Same as RollDiceFightMe for the other side's dice and completion counter.
	/// </summary>
	void RollDiceFightYou(List<int> _diceNumList)
	{
		countCompleteDice_You = _diceNumList.Count;

		dice_you[0].ShowDice();
		dice_you[0].transform.parent.localScale = Vector3.one * 0.5f;
		dice_you[0].RollDice_You(_diceNumList[0], false, CompleteBattleYou);

		if(countCompleteDice_You > 1)
		{
			if(_diceNumList[1] < 7)
			{
				dice_you[1].ShowDice();
				dice_you[1].transform.parent.localScale = Vector3.one * 0.5f;
				dice_you[1].RollDice_You(_diceNumList[1], false, CompleteBattleYou);
			}
			if(6 < _diceNumList[1] && _diceNumList[1] < 9)
			{
				dice_you[2].ShowDice();
				dice_you[2].transform.parent.localScale = Vector3.one * 0.5f;
				dice_you[2].RollDice_You(_diceNumList[1], false, CompleteBattleYou);
			}
		}
		
		if(GameGUIManager.Instance.dice_max == 12)
		{
			SoundManager.Instance.PlayEffect_RollDice();
		}
		else
		{
			SoundManager.Instance.PlayEffect_RollDice();
		}
	}

	/// <summary>
	/// Runs once per finished die. The completion delegate fires when the counter drops below 1 and
	/// is cleared so it runs only once.
	/// </summary>
	void CompleteBattleMe()
	{
		countCompleteDice_Me--;
		if(countCompleteDice_Me < 1 && deleCompleteDiceMe != null)
		{
			deleCompleteDiceMe();
			deleCompleteDiceMe = null;
		}
	}

	void CompleteBattleYou()
	{
		countCompleteDice_You--;
		if(countCompleteDice_You < 1 && deleCompleteDiceYou != null)
		{
			deleCompleteDiceYou();
			deleCompleteDiceYou = null;
		}
	}

	public override void OnClickYes()
	{
	}
	public override void OnClickNo()
	{
	}
	public override void OnClickClose()
	{
	}
	CompleteSubNotification deleWinAddBuff_Me;
	CompleteSubNotification deleWinAddBuff_Other;
	/// <summary>
	/// Shows a buff on the caster's side: my uid selects the "me" icon, animator layer 1 and my
	/// delegate, and any other uid selects the other side's, on layer 2.
	/// </summary>
	public void SetBuff(long _caster, int _efidx, CompleteSubNotification _dele)
	{
		if(_caster == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
			SetBuffMe(_efidx, _dele);
		else
			SetBuffOther(_efidx, _dele);
	}

	void SetBuffMe(int _efidx, CompleteSubNotification _dele)
	{
		// The effect row supplies the icon sprite name and the finish effect later shown by
		// SetEffectDamaged. The delegate waits for the "battle_add_buff_me" animation event.
		SkillEffectRuleDesc t_sed = ConfigData.theRules_SkillEffects_DataTable.effectlist.Find(p => p.efidx == _efidx);
		Util.FindChildRecursive(gameObject, "buff_icon_me").GetComponent<UISprite>().spriteName = t_sed.eft_script_sub;
		anim_battle.Play("battle_add_buff_me", 1, 0);
		effectNameBuffMe = t_sed.eft_script_finish;
		deleWinAddBuff_Me = _dele;
	}

	void SetBuffOther(int _efidx, CompleteSubNotification _dele)
	{
		SkillEffectRuleDesc t_sed = ConfigData.theRules_SkillEffects_DataTable.effectlist.Find(p => p.efidx == _efidx);
		Util.FindChildRecursive(gameObject, "buff_icon_other").GetComponent<UISprite>().spriteName = t_sed.eft_script_sub;
		anim_battle.Play("battle_add_buff_other", 2, 0);
		effectNameBuffOther = t_sed.eft_script_finish;
		deleWinAddBuff_Other = _dele;
	}
	
	/// <summary>
	/// Animation event dispatcher. "appear" shows any pending tutorial on the roll button, brings
	/// in the roll panel and starts the timer sound. "disappear" closes the page. "attack_red"
	/// hides my dice and "attack_blue" hides the other side's. Each buff event runs its stored
	/// delegate once.
	/// </summary>
	void OnCompleteAnimPage(string _name)
	{
		if(_name.Equals("appear")) 
        {
            if(tuto_desc != null)
            {
                if(null != GameGUIManager.Instance.tutorial)
                {
					GameGUIManager.Instance.tutorial.SetTutorialOn_Object(tuto_desc, Util.FindChildRecursive(gameObject, "Button_Battl_Roll"), Util.FindChildRecursive(Util.FindChildRecursive(gameObject, "Button_Battl_Roll"), "Sprite_RollBg"));
                }
                tuto_desc = null;
            }
			anim_roll.Play("roll_appear", 0, 0);
			SoundManager.Instance.PlayEffectTimer_On("EF_14");
		}
		
		if(_name.Equals("disappear")) OnDisappearEnd();

		if(_name.Equals("attack_red"))
		{
			foreach(DiceController_Animator obj in dice_me)
			{
				obj.transform.parent.localScale = Vector3.zero;
				obj.HideDice();
			}
		}
		
		if(_name.Equals("attack_blue"))
		{
			foreach(DiceController_Animator obj in dice_you)
			{
				obj.transform.parent.localScale = Vector3.zero;
				obj.HideDice();
			}
		}
		
		
		if(_name.Equals("battle_add_buff_me")) if(deleWinAddBuff_Me != null){deleWinAddBuff_Me();deleWinAddBuff_Me = null;}
		if(_name.Equals("battle_add_buff_other")) if(deleWinAddBuff_Other != null){deleWinAddBuff_Other();deleWinAddBuff_Other = null;}
	}

	/// <summary>
	/// Closing steps: it returns both buff layers to idle, removes all crush effects, jumps the
	/// roll panel's "disappear" animation to its last frame and closes this page by its object
	/// name.
	/// </summary>
	void OnDisappearEnd()
	{
		anim_battle.Play("battle_add_buff_me_idle", 1, 0);
		anim_battle.Play("battle_add_buff_other_idle", 2, 0);

		RemoveEffectDamaged(trEffectDamagedOther1);
		RemoveEffectDamaged(trEffectDamagedOther2);
		RemoveEffectDamaged(trEffectDamagedMe1);
		RemoveEffectDamaged(trEffectDamagedMe2);

		anim_roll.Play("disappear", 0, 1);

		PageManager.Instance.ClosePage(gameObject.name);	
  
		SoundManager.Instance.PlayEffectTimer_Off();
	}

	/// <summary>
	/// Walks the children from last to first so that unloading one does not shift the index of
	/// those still to visit.
	/// </summary>
	void RemoveEffectDamaged(Transform _tr)
	{
		int count = _tr.childCount - 1;
		for(int i = count; i >= 0; i--)
		{
			ObjectLoader.Instance.Unload(_tr.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Turns on the skinned parts of a fortress building. The level is zero-padded and the skin
	/// gets an underscore prefix when it is above 0. For example, level 2 with skin 3 on an attack
	/// tile enables the first child of "Attack_base02", its "Attack_02_base_skin_00_3" part, and
	/// "Blue_attack_02_color_skin_00_3" or the Red version. With skin 0 the suffix is dropped. Only
	/// the attack and heal flags enable parts here, and a tile with both flags runs both branches.
	/// </summary>
	void ApplySkinBattle(TileController _tc, GameObject _obj, bool _isMy)
	{
		int skin = 0;
		if(_isMy && GameGUIManager.Instance.playerSkin_fortress > 0)skin = GameGUIManager.Instance.playerSkin_fortress;
		if(!_isMy && GameGUIManager.Instance.otherSkin_fortress > 0)skin = GameGUIManager.Instance.otherSkin_fortress;
		string buildingType = string.Empty;
		string buildingColor = string.Empty;
		string strSkin = string.Empty;
		string strLevel = "0" + _tc.level.ToString();
		if (skin > 0) strSkin = "_" + skin.ToString();
		Transform trBattleUnit = null;

		if(_tc.attackTile) 
		{
			buildingType = "Attack_";
			buildingColor = "attack_";
			Debug.Log("Ingame_Battle_ATTACK_Tile");
			Debug.Log("buildingType >>> " + buildingType +
                    "/// BuildingColor >>> " + buildingColor +
                    "////level >>>> " + strLevel + "/// skin >>>" + strSkin);

			GameObject obj = Util.FindChildRecursive(_obj, "Attack_base" + strLevel).transform.GetChild(0).gameObject;
			trBattleUnit = obj.transform;
			obj.SetActive(true);
			string skinName = buildingType + strLevel + "_base_skin_00" + strSkin;
            Util.FindChildRecursive(trBattleUnit.gameObject, skinName).SetActive(true);
			if (_isMy)
			{
				skinName = "Blue_" + buildingColor + strLevel + "_color_skin_00" + strSkin;
                Util.FindChildRecursive(trBattleUnit.gameObject, skinName).SetActive(true);
			}
			else
			{
				skinName = "Red_" + buildingColor + strLevel + "_color_skin_00" + strSkin;
                Util.FindChildRecursive(trBattleUnit.gameObject, skinName).SetActive(true);
			}



		} 
		if(_tc.healTile) 
		{
			buildingType = "Heal_";
			buildingColor = "heal_";
			Debug.Log("Ingame_Battle_Heal_Tile");
			Debug.Log("buildingType >>> " + buildingType +
			          "/// BuildingColor >>> " + buildingColor +
			          "////level >>>> " + strLevel + "/// skin >>>" + strSkin);

			GameObject obj = Util.FindChildRecursive(_obj, "heal_Base" + strLevel).transform.GetChild(0).gameObject;
			trBattleUnit = obj.transform;
			obj.SetActive(true);
			string skinName = buildingType + strLevel + "_base_skin_00" + strSkin;
            Util.FindChildRecursive(trBattleUnit.gameObject, skinName).SetActive(true);
			if (_isMy)
			{
				skinName = "Blue_" + buildingColor + strLevel + "_color_skin_00" + strSkin;
                Util.FindChildRecursive(trBattleUnit.gameObject, skinName).SetActive(true);
			}
			else
			{
				skinName = "Red_" + buildingColor + strLevel + "_color_skin_00" + strSkin;
                Util.FindChildRecursive(trBattleUnit.gameObject, skinName).SetActive(true);
			}
		}
	}
}
