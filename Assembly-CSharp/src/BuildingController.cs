/*
 * Drives the visual of one tile's fortress. Init loads the attack, heal or attack_heal prefab
 * under the first child transform and caches its Animator, labels and SkinController; the other
 * methods use these cached objects, so Init comes first. The SetBuildLevel methods record power,
 * level, tile seq and owner, reskin through ApplySkin and play a build or upgrade clip. Animated
 * paths go through a BuildPlay coroutine that wraps the clip in
 * InGameManager.ChangeTileLevelStart/End on seq, refreshes the building count and then runs the
 * caller's delegate; the _Reconnect variants jump straight to the clip's last frame. SetBreakBuild
 * and CompleteDestroyBuild share seq and the stored break callback, and skill effects change power
 * and the up/down labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DLL_DataTables;
using DLL_Common;
using DLL_Common.Protocol.GameRoom;

public class BuildingController : MonoBehaviour {
	private Animator anim;


	private UILabel lbPreAtt; // 이전 어트리뷰트
	private UILabel lbAtt;
	private UILabel lbPowerUp;
	private UILabel lbPowerDown;
	/// <summary>
	/// Set to 1 by build, 2 by upgrade and 0 by Init, break or clear; the animation and skin names
	/// are picked from it.
	/// </summary>
	public int level;
	/// <summary>
	/// Tile index this building sits on, passed to ChangeTileLevelStart/End; break and clear leave
	/// it unchanged so CompleteDestroyBuild can still use it.
	/// </summary>
	public int seq;
	/// <summary>
	/// User id of the owner, compared against the local account uid to choose own or opponent
	/// visuals; set to 0 after a break or clear.
	/// </summary>
	public long owner;
	public int power;
	/// <summary>
	/// Target value for a skill-driven change, applied by ShowSkillEffectStart.
	/// </summary>
	public int chgPower;

	public ATT_TYPE buildingType = ATT_TYPE.attack;
	GameObject build;
	/// <summary>
	/// Main label color for the next skill effect: white, green or red, chosen by the SetAttribute
	/// methods.
	/// </summary>
	Color colorAtt = Color.white;

	/// <summary>
	/// Recomputed from owner in ApplySkin, so the value passed to Init only decides whether Init
	/// fills in owner.
	/// </summary>
	bool isMyBuild;
	SkinController sc;
	public bool isRebuild;

	public void Init(ATT_TYPE _type, bool isMy)
	{
		// Only this overload resets level; the parameterless Init keeps whatever level the
		// component already has.
		level = 0;
		// 요새의 종류
		string fort = "UI/Ingame/Unit/Building/TileBuilding_atack00";
		buildingType = _type;
		isMyBuild = isMy;
		if(isMyBuild)
		{
			owner = MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid;
		}
		
		// Any other type keeps the attack prefab path set above.
		switch(_type)
		{
		case ATT_TYPE.attack:
			fort = "UI/Ingame/Unit/Building/TileBuilding_atack00";
			break;
		case ATT_TYPE.heal:
			fort = "UI/Ingame/Unit/Building/TileBuilding_heal00";
			break;
		case ATT_TYPE.attack_heal:
			fort = "UI/Ingame/Unit/Building/TileBuilding_atackheal00";
			break;
		default:
			break;
		}
		
		build = ObjectLoader.Instance.MakeGO(fort);
		// The new prefab is parented under this object's first child, so the object needs at least
		// one child.
		Util.AttachTransform(build, transform.GetChild(0));

		// The SkinController is searched for by name across the whole object, then given a back
		// reference to this controller.
		if(buildingType == ATT_TYPE.attack)
			sc = Util.FindChildRecursive(gameObject, "TileBuilding_atack00").GetComponent<SkinController>();
		else if(buildingType == ATT_TYPE.heal)
			sc = Util.FindChildRecursive(gameObject, "TileBuilding_heal00").GetComponent<SkinController>();
		else if(buildingType == ATT_TYPE.attack_heal)
			sc = Util.FindChildRecursive(gameObject, "TileBuilding_atackheal00").GetComponent<SkinController>();
		sc.bc = gameObject.GetComponent<BuildingController>();


		anim = build.GetComponentInChildren<Animator>();
		lbPreAtt = Util.FindChildRecursive(build, "LabelPrevDef").GetComponent<UILabel>();
		lbAtt = Util.FindChildRecursive(build, "LabelDef").GetComponent<UILabel>();
		lbPowerUp = Util.FindChildRecursive(build, "LabelDef_up").GetComponent<UILabel>();
		lbPowerDown = Util.FindChildRecursive(build, "LabelDef_down").GetComponent<UILabel>();
		
		// Passing true includes inactive particle systems, so effects that start disabled also get
		// sorting order 31.
		ParticleSystem[] particles = build.GetComponentsInChildren<ParticleSystem>(true);
		foreach (ParticleSystem value in particles)
		{
			value.GetComponent<Renderer>().sortingOrder = 31;
		}

	}

	/// <summary>
	/// Same setup as the typed Init, but driven by the already-set buildingType and isMyBuild
	/// fields.
	/// </summary>
	public void Init()
	{
		// 요새의 종류
		string fort = "UI/Ingame/Unit/Building/TileBuilding_atack00";
		if(isMyBuild)
		{
			owner = MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid;
		}

		switch(buildingType)
		{
		case ATT_TYPE.attack:
			fort = "UI/Ingame/Unit/Building/TileBuilding_atack00";
			break;
		case ATT_TYPE.heal:
			fort = "UI/Ingame/Unit/Building/TileBuilding_heal00";
			break;
		case ATT_TYPE.attack_heal:
			fort = "UI/Ingame/Unit/Building/TileBuilding_atackheal00";
			break;
		default:
			break;
		}

		build = ObjectLoader.Instance.MakeGO(fort);
		Util.AttachTransform(build, transform.GetChild(0));

		if(buildingType == ATT_TYPE.attack)
			sc = Util.FindChildRecursive(gameObject, "TileBuilding_atack00").GetComponent<SkinController>();
		else if(buildingType == ATT_TYPE.heal)
			sc = Util.FindChildRecursive(gameObject, "TileBuilding_heal00").GetComponent<SkinController>();
		else if(buildingType == ATT_TYPE.attack_heal)
			sc = Util.FindChildRecursive(gameObject, "TileBuilding_atackheal00").GetComponent<SkinController>();
		sc.bc = gameObject.GetComponent<BuildingController>();

		anim = build.GetComponentInChildren<Animator>();
		lbPreAtt = Util.FindChildRecursive(build, "LabelPrevDef").GetComponent<UILabel>();
		lbAtt = Util.FindChildRecursive(build, "LabelDef").GetComponent<UILabel>();
		lbPowerUp = Util.FindChildRecursive(build, "LabelDef_up").GetComponent<UILabel>();
		lbPowerDown = Util.FindChildRecursive(build, "LabelDef_down").GetComponent<UILabel>();
		
		ParticleSystem[] particles = build.GetComponentsInChildren<ParticleSystem>(true);
		foreach (ParticleSystem value in particles)
		{
			value.GetComponent<Renderer>().sortingOrder = 31;
		}
	}

	/// <summary>
	/// Restores a level 1 building after reconnecting, with power given by the caller instead of
	/// read from the tile, and without ApplySkin.
	/// </summary>
	public void SetBuildLevel1_Reconnect(System.Int64 _owner, System.Int32 _power, System.Int32 _tile)
	{
		power = _power;
		lbAtt.text = _power.ToString();					
		lbAtt.color = Color.white;
		level = 1;
		seq = _tile;
		owner = _owner;
		
		string _anim = string.Empty;
		// Own buildings use red clips when red_my_color is set and blue otherwise; opponent
		// buildings get the other color.
		if (_owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "red_build";
			else
				_anim = "blue_build";
			
			BuildPlay_Reconnect(_anim, true);
		}
		else
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "blue_build";
			else
				_anim = "red_build";
			
			BuildPlay_Reconnect(_anim, false);
		}
	}


	/// <summary>
	/// Restores a level 2 building after reconnecting; unlike the level 1 variant it reapplies the
	/// skin for the given owner.
	/// </summary>
	public void SetBuildLevel2_Reconnect(System.Int64 _owner, System.Int32 _power, System.Int32 _tile)
	{
		power = _power;			
		lbAtt.text = _power.ToString();					
		lbAtt.color = Color.white;
		level = 2;
		seq = _tile;
		owner = _owner;

		ApplySkin();

		string _anim = string.Empty;
		if (_owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "red_upgrade";
			else
				_anim = "blue_upgrade";
			
			BuildPlay_Reconnect(_anim, true);
		}
		else
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "blue_upgrade";
			else
				_anim = "red_upgrade";
			
			BuildPlay_Reconnect(_anim, false);
		}
	}

	private void BuildPlay_Reconnect(string _anim, bool _my)
	{
		// Normalized time 1 starts layer 0 at the end of the clip, so the building shows its
		// finished state without playing; no tile-level bracketing or captain hiding happens here.
		anim.Play(_anim, 0, 1f);
		GameGUIManager.Instance.UpdateBuildingCount();
	}

	public void SetBuildLevel1(Notice_ReplyFortressBuildAsk_Build _notice, DeleGenericNoParam _dele)
	{
		TileController tc = TileManager.Instance.GetTileController(_notice.whereTileIdx);

		// Power and label come from the tile's att1, and lbPreAtt is left untouched on a first
		// build.
		power = tc.att1;
		lbAtt.text = tc.att1.ToString();
		lbAtt.color = Color.white;
		level = 1;
		seq = _notice.whereTileIdx;
		owner = _notice.who;

		// ApplySkin runs after owner and level are set because it reads both to choose the skin
		// children.
		ApplySkin();
		
		string _anim = string.Empty;
		if (_notice.who == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
		{
			if (GameGUIManager.Instance.red_my_color)
				_anim = "red_build";
			else
				_anim = "blue_build";

			StartCoroutine(BuildPlay(_anim, true, _dele));
		}
		else
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "blue_build";
			else
				_anim = "red_build";

			StartCoroutine(BuildPlay(_anim, false, _dele));
		}
		
		SoundManager.Instance.PlayEffect_ID("EF_19");
	}

	/// <summary>
	/// Same flow as the notice overload, with owner and tile index passed directly and a
	/// CompleteSubNotification callback.
	/// </summary>
	public void SetBuildLevel1(long _owner, int _fort, CompleteSubNotification _dele)
	{
		TileController tc = TileManager.Instance.GetTileController(_fort);
		
		power = tc.att1;
		lbAtt.text = tc.att1.ToString();
		lbAtt.color = Color.white;
		level = 1;
		seq = _fort;
		owner = _owner;

		ApplySkin();
		
		string _anim = string.Empty;
		if (_owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
		{
			if (GameGUIManager.Instance.red_my_color)
				_anim = "red_build";
			else
				_anim = "blue_build";
			
			StartCoroutine(BuildPlay(_anim, true, _dele));
		}
		else
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "blue_build";
			else
				_anim = "red_build";
			
			StartCoroutine(BuildPlay(_anim, false, _dele));
		}
		
		SoundManager.Instance.PlayEffect_ID("EF_19");
	}

	/// <summary>
	/// Does not set seq or owner, so ApplySkin and BuildPlay use the values already stored.
	/// </summary>
	public void SetBuildLevel1(bool _my, int _att, CompleteSubNotification _dele)
	{
		power = _att;			
		lbAtt.text = _att.ToString();					
		lbAtt.color = Color.white;
		level = 1;

		ApplySkin();
		
		// Blue always means own here, without checking red_my_color.
		if (_my)
			StartCoroutine(BuildPlay("blue_build", _my, _dele));
		else
			StartCoroutine(BuildPlay("red_build", _my, _dele));
		SoundManager.Instance.PlayEffect_ID("EF_19");
	}

	public void SetBuildLevel2(Notice_ReplyFortressBuildAsk_Build _notice, DeleGenericNoParam _dele)
	{
		TileController tc = TileManager.Instance.GetTileController(_notice.whereTileIdx);
		
		power = tc.att2;
		// The old label text is copied to lbPreAtt before lbAtt takes the tile's att2 value.
		lbPreAtt.text = lbAtt.text;
		lbAtt.text = tc.att2.ToString();
		lbAtt.color = Color.white;
		level = 2;
		seq = _notice.whereTileIdx;
		owner = _notice.who;

		ApplySkin();
		
		string _anim = string.Empty;
		if (_notice.who == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "red_upgrade";
			else
				_anim = "blue_upgrade";
			
			StartCoroutine(BuildPlay(_anim, true, _dele));
		}
		else
		{
			if(GameGUIManager.Instance.red_my_color)
				_anim = "blue_upgrade";
			else
				_anim = "red_upgrade";
			StartCoroutine(BuildPlay(_anim, false, _dele));
		}
		
		
		SoundManager.Instance.PlayEffect_ID("EF_20");
	}
	
	/// <summary>
	/// Upgrade with a caller-supplied value; like the bool build overload it maps own to blue and
	/// does not touch seq or owner.
	/// </summary>
	public void SetBuildLevel2(bool _my, int _att, CompleteSubNotification _dele)
	{
		power = _att;			
		lbPreAtt.text = lbAtt.text;					
		lbAtt.text = _att.ToString();					
		lbAtt.color = Color.white;
		level = 2;

		ApplySkin();
		
		if (_my)
			StartCoroutine(BuildPlay("blue_upgrade", true, _dele));
		else
			StartCoroutine(BuildPlay("red_upgrade", false, _dele));
		SoundManager.Instance.PlayEffect_ID("EF_20");
	}

	/// <summary>
	/// Callback kept by SetBreakBuild and run once by CompleteDestroyBuild.
	/// </summary>
	CompleteSubNotification deleBreakBuild;
	// Player가 건축물을 파괴할때 실행
	public void SetBreakBuild(CompleteSubNotification _dele = null)
	{
		// Runs when a player destroys the building. The clip and own/opponent side are read from
		// level and owner before those fields are cleared below.
		deleBreakBuild = _dele;
		string _anim = string.Empty;
		bool _my = (owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid);
		
		if (_my)
		{
			if (level == 1)
				_anim = "build_01_blue_destroy";
			if (level == 2)
				_anim = "build_02_blue_destroy";
		}
		else
		{
			if (level == 1)
				_anim = "build_01_red_destroy";
			if (level == 2)
				_anim = "build_02_red_destroy";
		}
		// Reset happens before the clip plays, so the building counts as empty at once while the
		// destroy clip runs.
		power = 0;
		level = 0;
		owner = 0;

		// Starts the tile level change on seq; CompleteDestroyBuild ends it.
		InGameManager.Instance.ChangeTileLevelStart(seq);
		anim.Play(_anim, 0, 0f);
		SoundManager.Instance.PlayEffect_ID("EF_23");
	}

	//클리어 될때.
	public void SetClearBuild()
	{
		// Runs when the board is cleared: picks the same destroy clip as SetBreakBuild, but plays
		// it at its last frame and starts no tile level change and no callback.
		string _anim = string.Empty;
		bool _my = (owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid);

		if (_my)
		{
			if (level == 1)
				_anim = "build_01_blue_destroy";
			if (level == 2)
				_anim = "build_02_blue_destroy";
		}
		else
		{
			if (level == 1)
				_anim = "build_01_red_destroy";
			if (level == 2)
				_anim = "build_02_red_destroy";
		}
		power = 0;
		level = 0;
		owner = 0;

		anim.Play(_anim, 0, 1f);
	}

	/// <summary>
	/// Ends the tile level change that SetBreakBuild started, then runs the stored callback and
	/// clears it so it fires at most once per break.
	/// </summary>
	public void CompleteDestroyBuild()
	{
		GameGUIManager.Instance.UpdateBuildingCount();
		InGameManager.Instance.ChangeTileLevelEnd(seq);
		if (deleBreakBuild != null) {
			deleBreakBuild();
			deleBreakBuild = null;
		}
	}
	
	// 소유주 색깔이 바뀔 때만 사용
	// 누가파괴했는지에 상관없이 모든 Client에서 실행
	public void SetBuildColorChange(System.Int64 _uid, CompleteSubNotification _dele = null)
	{
		string _anim = string.Empty;
		// Owner changes first so the own/opponent check below uses the new uid; level stays as it
		// is.
		owner = _uid;
		
		// Level 1 and level 2 pick change1 or change2 clips; any other level plays nothing but
		// still plays the sound.
		if(level == 1)
		{
			if (owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
			{
				if(GameGUIManager.Instance.red_my_color)
					_anim = "red_change1";
				else
					_anim = "blue_change1";
				StartCoroutine(BuildPlay(_anim, true, _dele));
			}
			else
			{
				if(GameGUIManager.Instance.red_my_color)
					_anim = "blue_change1";
				else
					_anim = "red_change1";
				StartCoroutine(BuildPlay(_anim, false, _dele));
			}
		}if(level == 2)
		{
			if (owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid)
			{
				if(GameGUIManager.Instance.red_my_color)
					_anim = "red_change2";
				else
					_anim = "blue_change2";
				StartCoroutine(BuildPlay(_anim, true, _dele));
			}
			else
			{
				if(GameGUIManager.Instance.red_my_color)
					_anim = "blue_change2";
				else
					_anim = "red_change2";
				StartCoroutine(BuildPlay(_anim, false, _dele));
			}
		}
		
		SoundManager.Instance.PlayEffect_ID("EF_23");
	}

	#region Cast Skill Effect
	/// <summary>
	/// The three SetAttribute methods differ only in label color; all return early when the value
	/// is unchanged, so no label or animation updates for a no-op.
	/// </summary>
	public void SetAttributeWhite(bool _red, int _att)
	{
		if (power == _att)
			return;
		
		colorAtt = Color.white;
		chgPower = _att;
		ShowSkillEffectStart();
	}
	
	public void SetAttributeUp(bool _red, int _att)
	{
		if (power == _att)
			return;
		
		colorAtt = Color.green;
		chgPower = _att;
		ShowSkillEffectStart();
	}
	
	public void SetAttributeDown(bool _red, int _att)
	{
		if (power == _att)
			return;
		
		colorAtt = Color.red;
		chgPower = _att;
		ShowSkillEffectStart();
	}

	/// <summary>
	/// AttributeChangeValue must run before power is overwritten, because it compares the new value
	/// with the old power.
	/// </summary>
	void ShowSkillEffectStart()
	{
		AttributeChangeValue(chgPower);
		power = chgPower;

		// Example: power 5 and chgPower 8 move "5" to lbPreAtt, and lbAtt shows "8" in the chosen
		// color.
		lbPreAtt.text = lbAtt.text;
		lbAtt.text = power.ToString();
		lbAtt.color = colorAtt;
	}
	
	void AttributeChangeValue(int _att)
	{
		// Example: power 5 to 8 shows "3" in the up label and plays energy_up on layer 2; power 5
		// to 3 shows "2" in the down label and plays energy_down on layer 2 plus hit_shake on
		// layer 3.
		if (_att > power)
		{
			// UP
			lbPowerUp.text = Mathf.Abs(_att-power).ToString();
			lbPowerDown.text 	= string.Empty;
			anim.Play("energy_up", 2, 0f);
		}
		else
		{
			// Down
			lbPowerUp.text 		= string.Empty;
			lbPowerDown.text 	= Mathf.Abs(_att-power).ToString();
			anim.Play("energy_down", 2, 0f);
			anim.Play("hit_shake", 3, 0f);
		}
	}
	#endregion

	/// <summary>
	/// Plays a clip from its start on layer 0 and hides the matching captain marker while the tile
	/// level change for seq runs. When the clip has finished, it restores the marker, ends the
	/// level change, refreshes the building count and calls _dele.
	/// </summary>
	IEnumerator BuildPlay(string _anim, bool _my, DeleGenericNoParam _dele = null)
	{
		anim.Play(_anim, 0, 0f);
		anim.speed = 1f;

		if(_my)
			GameGUIManager.Instance.HideCaptainMe();
		else
			GameGUIManager.Instance.HideCaptainYou();

		InGameManager.Instance.ChangeTileLevelStart(seq);
		// Play takes effect on a later frame, so this loop waits until layer 0 actually reports
		// the requested state before timing it.
		while (!anim.GetCurrentAnimatorStateInfo(0).IsName(_anim))
		{
			yield return null;
		}

		// A normalized time above 1 means one full pass of the clip has finished; the coroutine
		// does not end until then.
		while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
		{
			yield return null;
		}

		if(_my)
			GameGUIManager.Instance.ShowCaptainMe();
		else
		    GameGUIManager.Instance.ShowCaptainYou();

		InGameManager.Instance.ChangeTileLevelEnd(seq);
		GameGUIManager.Instance.UpdateBuildingCount();
		
		if (_dele != null)
			_dele();
	}

	/// <summary>
	/// Same sequence as the DeleGenericNoParam overload, for CompleteSubNotification callbacks.
	/// </summary>
	IEnumerator BuildPlay(string _anim, bool _my, CompleteSubNotification _dele)
	{
		anim.Play(_anim, 0, 0f);
		anim.speed = 1f;
		
		if(_my)
			GameGUIManager.Instance.HideCaptainMe();
		else
			GameGUIManager.Instance.HideCaptainYou();
		
		InGameManager.Instance.ChangeTileLevelStart(seq);
		while (!anim.GetCurrentAnimatorStateInfo(0).IsName(_anim))
		{
			yield return null;
		}
		
		while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
		{
			yield return null;
		}
		
		if(_my)
			GameGUIManager.Instance.ShowCaptainMe();
		else
			GameGUIManager.Instance.ShowCaptainYou();
		
		InGameManager.Instance.ChangeTileLevelEnd(seq);
		GameGUIManager.Instance.UpdateBuildingCount();
		
		if (_dele != null)
			_dele();
	}
	
	/// <summary>
	/// Variant with an explicit layer and start time that passes _my to its callback; the wait
	/// loops still check layer 0.
	/// </summary>
	IEnumerator BuildPlay(string _name, int _layer, float _normalizedTime, bool _my,  DeleGenericOneParam<bool> _dele = null)
	{
		anim.Play(_name, _layer, _normalizedTime);
		anim.speed = 1f;
		
		if(_my)
			GameGUIManager.Instance.HideCaptainMe();
		else
			GameGUIManager.Instance.HideCaptainYou();
		
		InGameManager.Instance.ChangeTileLevelStart(seq);
		while (!anim.GetCurrentAnimatorStateInfo(0).IsName(_name))
		{
			yield return null;
		}
		
		while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
		{
			yield return null;
		}
		
		if(_my)
			GameGUIManager.Instance.ShowCaptainMe();
		else
			GameGUIManager.Instance.ShowCaptainYou();
		
		InGameManager.Instance.ChangeTileLevelEnd(seq);
		GameGUIManager.Instance.UpdateBuildingCount();
		
		if (_dele != null)
			_dele(_my);
	}
	

	
	void OnCompletePlayed(string _name)
	{
		Debug.Log(_name);
	}


	/// <summary>
	/// Plays rebound on layer 1; the null check lets it be called before Init without error.
	/// </summary>
	public void Bound()
	{
		if (anim == null)
			return;
		anim.Play("rebound", 1, 0f);
	}

	/// <summary>
	/// Shows the skin children that match type, level, owner side and fortress skin number.
	/// Example: attack, level 2, own building, skin 3 enables Attack_base02, hides all children of
	/// its first child, then enables Attack_02_base_skin_00_3 and Blue_attack_02_color_skin_00_3.
	/// </summary>
	public void ApplySkin()
	{
		bool red_my_color = true;
		bool MyColor = (red_my_color == GameGUIManager.Instance.red_my_color);

		int p_skin = 0;

		// 소유자 확인
		isMyBuild = (owner == MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid);

		// 스킨 구분
		if(isMyBuild && GameGUIManager.Instance.playerSkin_fortress > 0)
		{
			// The own skin is used for own buildings and the other player's skin otherwise; a
			// value of 0 or less keeps the unsuffixed default.
			p_skin = GameGUIManager.Instance.playerSkin_fortress;
		}

		if(isMyBuild == false && GameGUIManager.Instance.otherSkin_fortress > 0)
		{
			p_skin = GameGUIManager.Instance.otherSkin_fortress;
		}

		Transform childShow = null;
		string AttOrHeal = string.Empty;
		string AttOrHeal2 = string.Empty;
		string skinCode = string.Empty;
		// Level is zero-padded to two digits, so level 1 gives "01" to match child names such as
		// Attack_base01.
		string strLevel = "0" + this.level.ToString();

		if(p_skin > 0)
			skinCode = "_" + p_skin.ToString();

		if(buildingType == ATT_TYPE.attack)
		{
			AttOrHeal = "Attack_";
			AttOrHeal2 = "attack_";
			// Both level bases are hidden first, so only the one for the current level stays
			// active.
			Util.FindChildRecursive(build, "Attack_base01").SetActive(false);
			Util.FindChildRecursive(build, "Attack_base02").SetActive(false);

			Util.FindChildRecursive(build, "Attack_base" + strLevel).SetActive(true);
			childShow = Util.FindChildRecursive(build, "Attack_base" + strLevel).transform.GetChild(0).gameObject.transform;
			// Every skin variant under the base is hidden before the chosen base and color
			// children are turned on.
			for (int n = 0; n < childShow.transform.childCount; ++n)
			{
				childShow.GetChild(n).gameObject.SetActive(false);
			}

			string targetName1 = AttOrHeal + strLevel + "_base_skin_00" + skinCode;
			Util.FindChildRecursive(childShow.gameObject, targetName1).SetActive(true);

			// Blue is used for own buildings and Red otherwise, without checking red_my_color;
			// attack_heal matches neither branch, so no child is toggled for it.
			if(isMyBuild)
			{
				targetName1 = "Blue_" + AttOrHeal2 + strLevel + "_color_skin_00" + skinCode; 
				Util.FindChildRecursive(childShow.gameObject, targetName1).SetActive(true);
			}
			else
			{
				targetName1 = "Red_" + AttOrHeal2 + strLevel + "_color_skin_00" + skinCode; 
				Util.FindChildRecursive(childShow.gameObject, targetName1).SetActive(true);
			}
		}
		else if(buildingType == ATT_TYPE.heal)
		{
			AttOrHeal = "Heal_";
			AttOrHeal2 = "heal_";
			Util.FindChildRecursive(build, "heal_Base01").SetActive(false);
			Util.FindChildRecursive(build, "heal_Base02").SetActive(false);

			Util.FindChildRecursive(build, "heal_Base" + strLevel).SetActive(true);
			childShow = Util.FindChildRecursive(build, "heal_Base" + strLevel).transform.GetChild(0).gameObject.transform;
			for (int n = 0; n < childShow.transform.childCount; ++n)
			{
				childShow.GetChild(n).gameObject.SetActive(false);
			}

			string targetName1 = AttOrHeal + strLevel + "_base_skin_00" + skinCode;
			Util.FindChildRecursive(childShow.gameObject, targetName1).SetActive(true);

			if(isMyBuild)
			{
				targetName1 = "Blue_" + AttOrHeal2 + strLevel + "_color_skin_00" + skinCode; 
				Util.FindChildRecursive(childShow.gameObject, targetName1).SetActive(true);
			}
			else
			{
				targetName1 = "Red_" + AttOrHeal2 + strLevel + "_color_skin_00" + skinCode; 
				Util.FindChildRecursive(childShow.gameObject, targetName1).SetActive(true);
			}
		}
	}

	/// <summary>
	/// Reapplies the skin from the current owner, level and skin settings.
	/// </summary>
	public void ChangeSkin()
	{
		ApplySkin();
	}
}
