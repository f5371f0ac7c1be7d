/*
 * Builds and runs a three-tab lobby shop with a package list, a goods list and a league list, each
 * in its own NGUI scroll panel, and shows only one tab at a time. Awake caches the panels, wires
 * the tab and link buttons, loads the tile prefabs and forces the package tab open.
 * EnterShopMakeList clears the old tiles and creates one tile per product row, taken from the
 * server shop data or the config tables, stacking the containers vertically. It then calls
 * UpdateShopList, which walks the same rows in the same order and hands each tile its data. Jump
 * requests made before the first build finishes are held and replayed at its end, and a coroutine
 * counts down to the next daily-card refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DLL_Common;
using DLL_Common.Enums;
using DLL_Common.Shops;
using DLL_DataTables.Shops;
using DLL_DataTables.League;


/// <summary>
/// Tile lists, the build flag and the countdown fields are shared state between the build,
/// data-fill and jump methods below.
/// </summary>
public class ShopController : MonoBehaviour
{
	/// <summary>
	/// Root object, clipping panel, spring mover and scroll view of the goods list; spring is what
	/// the GEM, DICE and GOLD jumps drive.
	/// </summary>
	GameObject goGoogs;
	UIPanel panel;
	SpringPanel spring;
	UIScrollView sv;
	
	/// <summary>
	/// Package-list counterparts of the goods fields; spring_package is driven by
	/// OnClickPackage_GO.
	/// </summary>
	GameObject goPackage;
	UIPanel panel_package;
	SpringPanel spring_package;
	UIScrollView sv_package;

	
	/// <summary>
	/// League-list counterparts; spring_League is driven by OnClickLEAGUE_GO.
	/// </summary>
	GameObject goLeague; 
	UIPanel panel_League;
	SpringPanel spring_League;
	UIScrollView sv_League;
	
	/// <summary>
	/// Tab toggles found as Toggle_0, Toggle_1 and Toggle_2; each tab handler sets all three, so
	/// exactly one is left on.
	/// </summary>
	UIToggle tg_package;
	UIToggle tg_googs;

	UIToggle tg_League;

	Transform tran;
	Transform trScroll;

	/// <summary>
	/// Which tab is showing; the default value none lets the first tab call in Awake pass the
	/// same-tab guard.
	/// </summary>
	public enum ShopState
	{
		none,
		package,
		goods,
		league,
	}
	
	/// <summary>
	/// Each tab handler returns at once when this already equals its own tab, so repeated clicks do
	/// not rebroadcast or refresh the panel.
	/// </summary>
	public ShopState state;


	/// <summary>
	/// Tile prefabs loaded from Resources in Awake; each container section instantiates one of
	/// these per product row.
	/// </summary>
	GameObject pre_package;
	GameObject pre_chest;
	GameObject pre_character;
	GameObject pre_gem;
	GameObject pre_gold;
	GameObject pre_dice;
	GameObject pre_CaptainSkin;
	GameObject pre_Building;

	/// <summary>
	/// Tile instances per container in display order; UpdateShopList relies on entry i matching row
	/// i of the same filtered and sorted query that was used when the tiles were made.
	/// </summary>
	public List<GameObject> lsPackage = new List<GameObject>();
	public List<GameObject> lsDailyCard = new List<GameObject>();
	public List<GameObject> lsGem = new List<GameObject>();
	public List<GameObject> lsGold = new List<GameObject>();
	public List<GameObject> lsCP = new List<GameObject>();
	public List<GameObject> lsChest = new List<GameObject>();
	public List<GameObject> lsDice = new List<GameObject>();
	public List<GameObject> List_Captain = new List<GameObject>();
	public List<GameObject> List_Building = new List<GameObject>();

	/// <summary>
	/// Stays false until EnterShopMakeList finishes; the jump handlers scroll only once it is true,
	/// because container positions are set during the build.
	/// </summary>
	bool isCompleteMake = false;
	/// <summary>
	/// Holds at most one pending jump; a later request made before the build ends replaces an
	/// earlier one.
	/// </summary>
	DeleGenericNoParam deleClickQuickGO;
	
	/// <summary>
	/// Finds the three list roots and their panels by child name, hooks up buttons, loads prefabs
	/// and opens the package tab; no tiles exist until EnterShopMakeList is called.
	/// </summary>
	void Awake( )
	{
		goGoogs = Util.FindChildRecursive( gameObject, "Googs" );
		goPackage = Util.FindChildRecursive( gameObject, "Package" );

		goLeague = Util.FindChildRecursive( gameObject, "LeagueShop" );

		panel = Util.FindChildRecursive( gameObject, "ScrollViewGoogs" ).GetComponent<UIPanel>();
		spring = panel.GetComponent<SpringPanel>();
		sv = panel.GetComponent<UIScrollView>();
		panel_package = Util.FindChildRecursive( gameObject, "ScrollViewPackage" ).GetComponent<UIPanel>();
		spring_package = panel_package.GetComponent<SpringPanel>();
		sv_package = panel_package.GetComponent<UIScrollView>();

		
		panel_League = Util.FindChildRecursive( gameObject, "ScrollViewLeagueShop" ).GetComponent<UIPanel>();
		spring_League = panel_League.GetComponent<SpringPanel>();
		sv_League = panel_League.GetComponent<UIScrollView>();
		
		// Public lists are serialized by Unity and may carry entries set in the inspector, so they
		// are emptied before any tile is added.
		lsPackage.Clear();
		lsDailyCard.Clear();
		lsGem.Clear();
		lsGold.Clear();
		lsCP.Clear();
		lsChest.Clear();
		lsDice.Clear();
		List_Captain.Clear();
		List_Building.Clear();
		
		// One delegate instance is shared by the Button_more of all three Container_Cancel_Kor
		// variants.
		EventDelegate clickChungYak = new EventDelegate( this, "OnClickChungYak" );
		Util.FindChildRecursive( Util.FindChildRecursive( gameObject, "Container_Cancel_Kor" ), "Button_more" ).GetComponent<UIButton>().onClick.Add( clickChungYak );
		Util.FindChildRecursive( Util.FindChildRecursive( gameObject, "Container_Cancel_Kor_Pack" ), "Button_more" ).GetComponent<UIButton>().onClick.Add( clickChungYak );
		
		Util.FindChildRecursive( Util.FindChildRecursive( gameObject, "Container_Cancel_Kor_League" ), "Button_more" ).GetComponent<UIButton>().onClick.Add( clickChungYak );

		tg_package = Util.FindChildRecursive( gameObject, "Toggle_0" ).GetComponent<UIToggle>();
		tg_googs = Util.FindChildRecursive( gameObject, "Toggle_1" ).GetComponent<UIToggle>();
		tg_League = Util.FindChildRecursive( gameObject, "Toggle_2" ).GetComponent<UIToggle>(); 
		EventDelegate clickPackage = new EventDelegate( this, "OnClickPackage" );
		tg_package.GetComponent<UIButton>().onClick.Add( clickPackage );
		EventDelegate clickGoods = new EventDelegate( this, "OnClickGoogs" );
		tg_googs.GetComponent<UIButton>().onClick.Add( clickGoods );
		
		tg_League.GetComponent<UIButton>().onClick.Add( new EventDelegate( this, "OnClickLeague" ) );

		pre_package = Resources.Load( "LobbyItem/ShopItem_Package" ) as GameObject;
		pre_chest = Resources.Load( "LobbyItem/ShopItem_Chest" ) as GameObject;
		pre_character = Resources.Load( "LobbyItem/ShopItem_Character" ) as GameObject;
		pre_gem = Resources.Load( "LobbyItem/ShopItem_Gem" ) as GameObject;
		pre_gold = Resources.Load( "LobbyItem/ShopItem_Gold" ) as GameObject;
		pre_dice = Resources.Load( "LobbyItem/ShopItem_Dice" ) as GameObject;
		pre_CaptainSkin = Resources.Load( "LobbyItem/ShopItem_CaptainSkin" ) as GameObject;
		pre_Building = Resources.Load( "LobbyItem/ShopItem_Building" ) as GameObject;

		isCompleteMake = false;
		deleClickQuickGO = null;

		// Turns the package toggle on first; OnClickPackage then runs fully because state is still
		// none.
		tg_package.Set( true, true );
		OnClickPackage();			//강제호출

	}

	/// <summary>
	/// Switches to the package tab: sets all toggles, shows only the package root, and lets its
	/// children reset their scroll view before the panel is refreshed.
	/// </summary>
	public void OnClickPackage( )
	{
		if( state == ShopState.package ) return;
		tg_package.Set( true, true );
		tg_googs.Set( false, true );
		tg_League.Set( false, true );
		state = ShopState.package;
		
		goPackage.SetActive( true );
		goGoogs.SetActive( false );
		goLeague.SetActive( false );
		
		// The root itself is passed as the argument, and DontRequireReceiver keeps the broadcast
		// silent when no child handles InitScrollView_Add.
		goPackage.BroadcastMessage( "InitScrollView_Add", goPackage,SendMessageOptions.DontRequireReceiver );
		panel_package.Refresh();
	}

	/// <summary>
	/// Same sequence as OnClickPackage, for the goods tab.
	/// </summary>
	public void OnClickGoogs( )
	{
		if( state == ShopState.goods ) return;
		tg_package.Set( false, true );
		tg_googs.Set( true, true );
		tg_League.Set( false, true );
		state = ShopState.goods;
		
		goGoogs.SetActive( true );
		goPackage.SetActive( false );
		goLeague.SetActive( false );
		
		goGoogs.BroadcastMessage( "InitScrollView_Add", goGoogs,SendMessageOptions.DontRequireReceiver );
		panel.Refresh();
	}

	/// <summary>
	/// Same sequence as OnClickPackage, for the league tab.
	/// </summary>
	public void OnClickLeague( )
	{
		if( state == ShopState.league ) return;
		tg_package.Set( false, true );
		tg_googs.Set( false, true );
		tg_League.Set( true, true );
		state = ShopState.league;

		goGoogs.SetActive( false );
		goPackage.SetActive( false );
		goLeague.SetActive( true );
		
		goLeague.BroadcastMessage( "InitScrollView_Add", goLeague,SendMessageOptions.DontRequireReceiver );
		panel_League.Refresh();
	}
	
	/// <summary>
	/// Opens a fixed external page through the platform browser.
	/// </summary>
	void OnClickChungYak( )
	{
		Application.OpenURL( "http://terms.example/termskr/" );
	}

	public void OnClickHotDeal_GO( )
	{
	}

	public void OnClickCard_GO( )
	{
	}

	/// <summary>
	/// Scrolls the package list back to its top; unlike the other jumps, a request made before the
	/// build is dropped rather than queued.
	/// </summary>
	public void OnClickPackage_GO( )
	{
		if( isCompleteMake )
		{
			spring_package.target = new Vector3( 0, 0, 0 );
			spring_package.enabled = true;
		}
	}
	
	
	/// <summary>
	/// Containers sit at zero or negative y, so the absolute value is how far the panel must move
	/// up to bring the container to the top; Container_Gem at y -500 gives target (0, 500, 0).
	/// Enabling SpringPanel starts the animated move. Before the first build the call stores itself
	/// so EnterShopMakeList can replay it.
	/// </summary>
	public void OnClickGEM_GO( )
	{
		if( isCompleteMake )
		{
			spring.target = new Vector3( 0, Mathf.Abs( Util.FindChildRecursive( gameObject, "Container_Gem" ).transform.localPosition.y ), 0 );
			spring.enabled = true;
		}
		else
		{
			deleClickQuickGO = new DeleGenericNoParam( OnClickGEM_GO );
		}
	}
	
	/// <summary>
	/// Same as OnClickGEM_GO, but moves the league list to Container_Captain.
	/// </summary>
	public void OnClickLEAGUE_GO( )
	{
		if( isCompleteMake )
		{
			spring_League.target = new Vector3( 0, Mathf.Abs( Util.FindChildRecursive( gameObject, "Container_Captain" ).transform.localPosition.y ), 0 );
			spring_League.enabled = true;
		}
		else
		{
			deleClickQuickGO = new DeleGenericNoParam( OnClickLEAGUE_GO );
		}
	}
	
	/// <summary>
	/// Same as OnClickGEM_GO, aimed at Container_Dice on the goods list.
	/// </summary>
	public void OnClickDICE_GO( )
	{
		if( isCompleteMake )
		{
			spring.target = new Vector3( 0, Mathf.Abs( Util.FindChildRecursive( gameObject, "Container_Dice" ).transform.localPosition.y ), 0 );
			spring.enabled = true;
		}
		else
		{
			deleClickQuickGO = new DeleGenericNoParam( OnClickDICE_GO );
		}
	}
	
	/// <summary>
	/// Same as OnClickGEM_GO, aimed at Container_Gold on the goods list.
	/// </summary>
	public void OnClickGOLD_GO( )
	{
		if( isCompleteMake )
		{
			spring.target = new Vector3( 0, Mathf.Abs( Util.FindChildRecursive( gameObject, "Container_Gold" ).transform.localPosition.y ), 0 );
			spring.enabled = true;
		}
		else
		{
			deleClickQuickGO = new DeleGenericNoParam( OnClickGOLD_GO );
		}
	}

	void OnDragStarted( )
	{
	}

	/// <summary>
	/// Empties the first UIGrid under the named container. Each child is detached before Destroy
	/// because Destroy only takes effect at the end of the frame; left attached, old tiles would
	/// still count in childCount when the rebuilt grid's height is computed.
	/// </summary>
	void RemoveConnerItem( string _conner )
	{
		GameObject goConner = Util.FindChildRecursive( gameObject, _conner );

		UIGrid grid = goConner.GetComponentInChildren<UIGrid>();
		foreach( Transform trItem in grid.GetChildList() )
		{
			grid.RemoveChild( trItem );
			trItem.parent = null;
			Destroy( trItem.gameObject );
		}
	}

	/// <summary>
	/// Rebuilds every tile from scratch, and does nothing while no server shop data is loaded.
	/// Containers are stacked top-down with a running localY: each section is placed at the current
	/// value and then lowers it by its own height plus spacingY, and localY is reset to 0 where a
	/// new stack begins.
	/// </summary>
	public void EnterShopMakeList()
	{
		if( MonoSingleton<MyUserData>.instance.srvShop == null )
			return;
		float localY = 0.0f;
		float spacingY = 100f;
		Transform tr = panel.transform;
		// Hides the first six children of the goods panel, so anything the sections below do not
		// switch back on stays hidden.
		tr.GetChild(0).gameObject.SetActive( false );
		tr.GetChild(1).gameObject.SetActive( false );
		tr.GetChild(2).gameObject.SetActive( false );
		tr.GetChild(3).gameObject.SetActive( false );
		tr.GetChild(4).gameObject.SetActive( false );
		tr.GetChild(5).gameObject.SetActive( false );
		// Resetting position and clipOffset together returns the goods list to its top before new
		// positions are assigned.
		panel.transform.localPosition = Vector3.zero;
		panel.clipOffset = Vector2.zero;

		// The lists are cleared before the grids are emptied, so no entry is left pointing at a
		// destroyed tile.
		lsPackage.Clear();
		lsDailyCard.Clear();
		lsGem.Clear();
		lsGold.Clear();
		lsCP.Clear();
		lsChest.Clear();
		lsDice.Clear();
		List_Captain.Clear();
		List_Building.Clear();
		RemoveConnerItem("Container_HotDeal");
		RemoveConnerItem("Container_Chest");
		RemoveConnerItem("Container_DailyCard");
		RemoveConnerItem("Container_Gem");
		RemoveConnerItem("Container_Gold");
		RemoveConnerItem("Container_Dice");
		RemoveConnerItem("Container_Captain");
		RemoveConnerItem("Container_Building");
		
		GameObject loading = Util.FindChildRecursive( gameObject, "Lobby_Shop_Loading" );
		loading.SetActive(false);

		if( MonoSingleton<MyUserData>.instance.srvShop.thePackageList != null ) //패키지 상품 설정.
		{
			GameObject goContainerPackage = Util.FindChildRecursive( gameObject, "Container_HotDeal" );
			goContainerPackage.SetActive( true );
			goContainerPackage.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerPackage = goContainerPackage.GetComponentInChildren<UIGrid>();
			foreach( PackageProduct piItem in MonoSingleton<MyUserData>.instance.srvShop.thePackageList )
			{
				// Packages with a negative remainSec get no tile; UpdateShopList applies the same
				// skip so indexes still line up.
				if( piItem.remainSec < 0 ) continue;

				GameObject goItem = GameObject.Instantiate( pre_package ) as GameObject;

				Util.AttachTransform( goItem, gridContainerPackage.transform );
				lsPackage.Add( goItem );
			}
			gridContainerPackage.Reposition();
			
			// Rows are 1 + (childCount - 1) / maxPerLine in integer division, so 5 tiles at 3 per
			// line make 2 rows; with cellHeight 200 the section takes 400 and localY drops by 500.
			// An empty grid still reserves one row, since -1 / 3 is 0.
			float height = gridContainerPackage.cellHeight * ( 1 + ( gridContainerPackage.transform.childCount - 1 ) / gridContainerPackage.maxPerLine );
			localY -= ( spacingY + height );
		}


		// 청약철회조항 보여주기
		if( MonoSingleton<MyUserData>.instance.language == DLL_Common.Enums.SystemLanguage.ko )
		{
			// The package disclaimer goes right below the package section and is positioned even
			// when it is hidden for languages other than ko.
			GameObject chungYak1_PACK = Util.FindChildRecursive( gameObject, "Container_Cancel_Kor_Pack" );
			chungYak1_PACK.SetActive( true );
			
			chungYak1_PACK.transform.localPosition = new Vector3( 0, localY, 0 );
		}
		else
		{
			GameObject chungYak1_PACK = Util.FindChildRecursive( gameObject, "Container_Cancel_Kor_Pack" );
			chungYak1_PACK.SetActive( false );
			
			chungYak1_PACK.transform.localPosition = new Vector3( 0, localY, 0 );
		}

		// The chest, dice, daily-card, gem and gold sections start a new stack at 0, separate from
		// the package list above.
		localY = 0.0f;
		{
			GameObject goContainerChest = Util.FindChildRecursive( gameObject, "Container_Chest" );
			goContainerChest.SetActive( true );
			goContainerChest.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerChest = goContainerChest.GetComponentInChildren<UIGrid>();
			// Chest rows come from the config table, limited to the player's current rank-game
			// bbid and sorted by orderid; UpdateShopList repeats this query to match tiles to
			// rows.
			var shops1 = from p in ConfigData.theShop_StableProductsDataTable.corner_treasurebox
					where p.bb_id == MonoSingleton<MyUserData>.instance.srvData.rankGameSummary.bbid
					orderby p.orderid
					select p;
			List<TreasureBoxDesc> result1 = new List<TreasureBoxDesc>( shops1 );

			foreach( TreasureBoxDesc row in result1 )
			{
				GameObject goItem = GameObject.Instantiate( pre_chest ) as GameObject;
				
				Util.AttachTransform( goItem, gridContainerChest.transform );
				lsChest.Add( goItem );
			}
			gridContainerChest.Reposition();
			
			float height = gridContainerChest.cellHeight * ( 1 + ( gridContainerChest.transform.childCount - 1 ) / gridContainerChest.maxPerLine );
			localY -= ( spacingY + height );
		}

		{
			GameObject goContainerDice = Util.FindChildRecursive( gameObject, "Container_Dice" );
			goContainerDice.SetActive( true );
			goContainerDice.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerDice = goContainerDice.GetComponentInChildren<UIGrid>();
			// Dice rows are the common config products whose reward type is the moving dice,
			// sorted by SICODE.
			var shops2 = from p in ConfigData.theShop_StableProductsDataTable.corner_common
					where p.itm_type == RewardType.Reward_ITM_MovingDice
					orderby p.SICODE
					select p;
			List<CommonProductDesc> result2 = new List<CommonProductDesc>( shops2 );
			foreach( CommonProductDesc row in result2 )
			{
				GameObject goItem = GameObject.Instantiate( pre_dice ) as GameObject;
				Util.AttachTransform( goItem, gridContainerDice.transform );
				lsDice.Add( goItem );
			}
			gridContainerDice.Reposition();
			float height = gridContainerDice.cellHeight * ( 1 + ( gridContainerDice.transform.childCount - 1 ) / gridContainerDice.maxPerLine );
			localY -= ( spacingY + height );
		}


		if( MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner != null )
		{
			GameObject goContainerDailyCard = Util.FindChildRecursive( gameObject, "Container_DailyCard" );

			// Stopping by name first means a rebuild leaves only one countdown writing end_time
			// and remain.
			StopCoroutine( "NewCardTimer" );
			StartCoroutine( "NewCardTimer", MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.remainTime );

			goContainerDailyCard.SetActive( true );
			goContainerDailyCard.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerDailyCard = goContainerDailyCard.GetComponentInChildren<UIGrid>();
			// One tile per innerList entry; UpdateShopList later matches these tiles by key, not
			// by position.
			foreach( var daily in MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList )
			{
				GameObject goItem = GameObject.Instantiate( pre_character ) as GameObject;
				
				Util.AttachTransform( goItem, gridContainerDailyCard.transform );
				lsDailyCard.Add( goItem );
			}
			gridContainerDailyCard.Reposition();
			
			float height = gridContainerDailyCard.cellHeight * ( 1 + ( gridContainerDailyCard.transform.childCount - 1 ) / gridContainerDailyCard.maxPerLine );
			localY -= ( spacingY + height );
		}
		
		if( MonoSingleton<MyUserData>.instance.srvShop.theCommon_GemList != null )
		{
			GameObject goContainerGem = Util.FindChildRecursive( gameObject, "Container_Gem" );

			goContainerGem.SetActive( true );
			goContainerGem.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerGem = goContainerGem.GetComponentInChildren<UIGrid>();

			foreach( CommonProduct piItem in MonoSingleton<MyUserData>.instance.srvShop.theCommon_GemList )
			{
				GameObject goItem = GameObject.Instantiate( pre_gem ) as GameObject;

				Util.AttachTransform( goItem, gridContainerGem.transform );
				lsGem.Add( goItem );
			}

			gridContainerGem.Reposition();
			
			float height = gridContainerGem.cellHeight * ( 1 + ( gridContainerGem.transform.childCount - 1 ) / gridContainerGem.maxPerLine );
			localY -= ( spacingY + height );

		}
		
		{
			GameObject goContainerGold = Util.FindChildRecursive( gameObject, "Container_Gold" );

			goContainerGold.SetActive( true );
			goContainerGold.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerGold = goContainerGold.GetComponentInChildren<UIGrid>();
			// Gold rows use the same common table and SICODE order as dice, filtered on the gold
			// reward type.
			var shops = from p in ConfigData.theShop_StableProductsDataTable.corner_common
					where p.itm_type == RewardType.Reward_FC_Gold
					orderby p.SICODE
					select p;
			List<CommonProductDesc> result3 = new List<CommonProductDesc>( shops );
			foreach( CommonProductDesc row in result3 )
			{
				GameObject goItem = GameObject.Instantiate( pre_gold ) as GameObject;
				
				Util.AttachTransform( goItem, gridContainerGold.transform );
				lsGold.Add( goItem );
			}
			gridContainerGold.Reposition();
			
			float height = gridContainerGold.cellHeight * ( 1 + ( gridContainerGold.transform.childCount - 1 ) / gridContainerGold.maxPerLine );
			localY -= ( spacingY + height );
		}
		//display korean
		if( MonoSingleton<MyUserData>.instance.language == DLL_Common.Enums.SystemLanguage.ko )
		{
			// The sixth panel child is placed after the gold section whether or not it is shown.
			tr.GetChild(5).gameObject.SetActive( true );
			
			tr.GetChild(5).localPosition = new Vector3( 0, localY, 0 );
		}
		else
		{
			tr.GetChild(5).gameObject.SetActive( false );
			
			tr.GetChild(5).localPosition = new Vector3( 0, localY, 0 );
		}
		// Captain and building skins form their own stack, so the offset starts from 0 again.
		localY = 0.0f;

		{
			GameObject goContainerCaptain = Util.FindChildRecursive( gameObject, "Container_Captain" );
			goContainerCaptain.SetActive( true );
			goContainerCaptain.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerCaptain = goContainerCaptain.GetComponentInChildren<UIGrid>();
			// Skin rows come from the league table's cp_shop, split by skin type and ordered by
			// idx.
			var shops4 = from p in ConfigData.theLeagueTable.cp_shop
					where p.skin_type == SkinType.Captain
					orderby p.idx
					select p;
			List<CPShopDesc> result4 = new List<CPShopDesc>( shops4 );
			foreach( CPShopDesc dt in result4 )
			{
				GameObject goItem = GameObject.Instantiate( pre_CaptainSkin ) as GameObject;
				
				Util.AttachTransform( goItem, gridContainerCaptain.transform );
				List_Captain.Add( goItem );
			}
			gridContainerCaptain.Reposition();
			
			float height = gridContainerCaptain.cellHeight * ( 1 + ( gridContainerCaptain.transform.childCount - 1 ) / gridContainerCaptain.maxPerLine );
			localY -= ( spacingY + height );
		}
		
		{
			GameObject goContainerBuilding = Util.FindChildRecursive( gameObject, "Container_Building" );
			goContainerBuilding.SetActive( true );
			goContainerBuilding.transform.localPosition = new Vector3( 0, localY, 0 );
			UIGrid gridContainerBuilding = goContainerBuilding.GetComponentInChildren<UIGrid>();
			var shops5 = from p in ConfigData.theLeagueTable.cp_shop
					where p.skin_type == SkinType.Fortress
					orderby p.idx
					select p;
			List<CPShopDesc> result5 = new List<CPShopDesc>( shops5 );
			foreach( CPShopDesc dt in result5 )
			{
				GameObject goItem = GameObject.Instantiate( pre_Building ) as GameObject;
				
				Util.AttachTransform( goItem, gridContainerBuilding.transform );
				List_Building.Add( goItem );
			}
			gridContainerBuilding.Reposition();
			
			float height = gridContainerBuilding.cellHeight * ( 1 + ( gridContainerBuilding.transform.childCount - 1 ) / gridContainerBuilding.maxPerLine );
			localY -= ( spacingY + height );
		}
		
		// Tiles receive their data only after every container exists and drag has been refreshed
		// for this object.
		LobbyGUIManager.Instance.RefreshDrag( gameObject );
		UpdateShopList();
		// Set before the replay below so the replayed handler scrolls instead of queuing itself
		// again.
		isCompleteMake = true;
		// Replays, once, any jump that was requested while the list was still being built.
		if( deleClickQuickGO != null )
		{
			deleClickQuickGO();
			deleClickQuickGO = null;
		}
	}

	/// <summary>
	/// Counts down on the daily-card container's Label_Next, updating once a second, and asks the
	/// server for the shop again when time runs out. With _time 90 at game time 1000, end_time is
	/// 1090; the label shows 90, then about 89 a second later, until remain reaches 0 and
	/// Request_Shop_Enter is sent.
	/// </summary>
	IEnumerator NewCardTimer( int _time )
	{
		GameObject goContainerDailyCard = Util.FindChildRecursive( gameObject, "Container_DailyCard" );
		UILabel lbNext = Util.FindChildRecursive( goContainerDailyCard, "Label_Next" ).GetComponent<UILabel>();
		lbNext.gameObject.SetActive( true );
		end_time = GameManager.GametimeSinceStartup + _time;
		
		// remain starts at end_time only so that the loop is entered; the first pass recomputes
		// the real remainder.
		remain = end_time;
		while( remain > 0 )
		{
			remain = end_time - GameManager.GametimeSinceStartup;
			
			// Util.sb is a shared builder, so it is emptied before each label text is assembled.
			Util.sb.Remove( 0, Util.sb.Length );
			Util.sb.Append( Util.GetCaption( "caption_shop_005" ) );
			Util.sb.Append( " : " );
			Util.sb.Append( Util.GetStringTimerUnit_Day( remain ) );
			lbNext.text = Util.sb.ToString();
			yield return Util.GetWaitForSeconds( 1.0f );
		}
		
		WebSocketStateLobby.Instance.Request_Shop_Enter();
		yield return null;
	}

	/// <summary>
	/// Countdown state written by NewCardTimer each second.
	/// </summary>
	int end_time;
	int remain;

	/// <summary>
	/// Pushes data into existing tiles without creating any, so EnterShopMakeList must have run
	/// first. Each section repeats the build's filter and order and gives row i to tile i; rows
	/// beyond the tile count are skipped, so new rows appear only after a rebuild.
	/// </summary>
	public void UpdateShopList()
	{
		if( MonoSingleton<MyUserData>.instance.srvShop == null )
			return;
		int index = 0;
		if( MonoSingleton<MyUserData>.instance.srvShop.thePackageList != null )
		{
			foreach( PackageProduct piItem in MonoSingleton<MyUserData>.instance.srvShop.thePackageList )
			{
				if( piItem.remainSec < 0 ) continue;
				// Once every tile has been filled, the remaining rows are still visited but none
				// is assigned.
				if( index > lsPackage.Count - 1 ) continue;
				
				ShopItemController sic = lsPackage[index].GetComponent<ShopItemController>();
				sic.SetPackage( piItem );
				index++;
			}
		}
		index = 0;
		var shops2 = from p in ConfigData.theShop_StableProductsDataTable.corner_treasurebox
					where p.bb_id == MonoSingleton<MyUserData>.instance.srvData.rankGameSummary.bbid
					orderby p.orderid
					select p;
		List<TreasureBoxDesc> result1 = new List<TreasureBoxDesc>( shops2 );
		foreach( TreasureBoxDesc row in result1 )
		{
			if( index > lsChest.Count - 1 ) continue;
			
			ShopItemController sic = lsChest[index].GetComponent<ShopItemController>();
			sic.SetChest( row );
			index++;
		}

		index = 0;
		var shops4 = from p in ConfigData.theShop_StableProductsDataTable.corner_common
					where p.itm_type == RewardType.Reward_ITM_MovingDice
					orderby p.SICODE
					select p;
		List<CommonProductDesc> result2 = new List<CommonProductDesc>( shops4 );
		foreach( CommonProductDesc row in result2 )
		{
			if( index > lsDice.Count - 1 ) continue;

			ShopItemController sic = lsDice[index].GetComponent<ShopItemController>();
			sic.SetDice( row );
			index++;
		}

		if( MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner != null )
		{
			foreach( var item in MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList )
			{
				// Keys are treated as 1-based slots: key 3 goes to the third tile, and a key above
				// the tile count is skipped.
				if( item.Key > lsDailyCard.Count ) continue;
				
				ShopItemController sic = lsDailyCard[item.Key-1].GetComponent<ShopItemController>();
				sic.SetDailyCard( item.Key );
			}
		}
		
		
		index = 0;
		if( MonoSingleton<MyUserData>.instance.srvShop.theCommon_GemList != null )
		{
			foreach( CommonProduct piItem in MonoSingleton<MyUserData>.instance.srvShop.theCommon_GemList )
			{
				if( index > lsGem.Count - 1 ) continue;
				
				ShopItemController sic = lsGem[index].GetComponent<ShopItemController>();
				sic.SetGem( piItem );
				index++;
			}
		}
		
		index = 0;
		var shops3 = from p in ConfigData.theShop_StableProductsDataTable.corner_common
					where p.itm_type == RewardType.Reward_FC_Gold
					orderby p.SICODE
					select p;
		List<CommonProductDesc> result3 = new List<CommonProductDesc>( shops3 );
		foreach( CommonProductDesc row in result3 )
		{
			if( index > lsGold.Count - 1 ) continue;
			
			ShopItemController sic = lsGold[index].GetComponent<ShopItemController>();
			sic.SetGold( row );
			index++;
		}

		index = 0;

		var shops1 = from p in ConfigData.theLeagueTable.cp_shop
					where p.skin_type == SkinType.Captain
					orderby p.idx
					select p;
		List<CPShopDesc> result4 = new List<CPShopDesc>( shops1 );
		foreach( CPShopDesc row in result4 )
		{
			if( index > List_Captain.Count - 1 ) continue;
			
			ShopItemController sic = List_Captain[index].GetComponent<ShopItemController>();
			sic.SetCaptainSkin( row );
			index++;
		}
		
		index = 0;
		var shops = from p in ConfigData.theLeagueTable.cp_shop
					where p.skin_type == SkinType.Fortress
					orderby p.idx
					select p;
		List<CPShopDesc> result5 = new List<CPShopDesc>( shops );
		foreach( CPShopDesc row in result5 )
		{
			if( index > List_Building.Count - 1 ) continue;
			
			ShopItemController sic = List_Building[index].GetComponent<ShopItemController>();
			sic.SetBuildingSkin( row );
			index++;
		}
		
	}

	/// <summary>
	/// Asks every daily-card tile to redraw itself; a tile with no UpdateDailyCard handler is
	/// passed over without error.
	/// </summary>
	public void RefreshDailyCard()
	{
		foreach(GameObject item in lsDailyCard)
		{
			item.SendMessage("UpdateDailyCard",SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Same pattern, asking daily-card tiles to redraw only their price.
	/// </summary>
	public void RefreshDailyCard_Price()
	{
		foreach(GameObject item in lsDailyCard)
		{
			item.SendMessage("UpdateDailyCard_Price",SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Same pattern for the dice tiles.
	/// </summary>
	public void RefreshDiceCard()
	{
		foreach(GameObject item in lsDice)
		{
			item.SendMessage("UpdateDiceCard",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Same pattern for the package tiles.
	/// </summary>
	public void RefreshPackage()
	{
		foreach(GameObject item in lsPackage)
		{
			item.SendMessage("UpdatePackageItem", SendMessageOptions.DontRequireReceiver );
		}
	}

	/// <summary>
	/// Captain and building tiles both receive the same UpdateSkinItem message.
	/// </summary>
	public void RefreshSkin()
	{
		foreach(GameObject item in List_Captain)
		{
			item.SendMessage("UpdateSkinItem", SendMessageOptions.DontRequireReceiver );
		}
		foreach(GameObject item in List_Building)
		{
			item.SendMessage("UpdateSkinItem", SendMessageOptions.DontRequireReceiver );
		}
	}
}
