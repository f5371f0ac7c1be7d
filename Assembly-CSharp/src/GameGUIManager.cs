using UnityEngine;
using DLL_Common.Enums;
using DLL_Common.UserAssets;
using DLL_DataTables.League;

/// <summary>
/// The game room's screen: the board (map: its tiles panel, then its buildings panel), both
/// captains, the colours and fortress skins of each side, and the fortress counts.
/// </summary>
public class GameGUIManager : MonoBehaviour
{
    public static GameGUIManager Instance;

    /// <summary>Whether the local player plays red; the opponent has the other colour.</summary>
    public bool red_my_color;
    public int playerSkin_fortress;
    public int otherSkin_fortress;
    public GameObject map;
    /// <summary>The battle dice: each side's sides, both together, and the prefabs of a six and an eight.</summary>
    public int dice_max_me = 6;
    public int dice_max_you = 6;
    public int dice_max = 12;
    public GameObject pre_battle_dice6;
    public GameObject pre_battle_dice8;
    /// <summary>Each side's captain and its winning voice.</summary>
    public int capID_Me;
    public int capID_You = 1;
    public string capWinSoundID_Me;
    public string capWinSoundID_You;
    public InGameTutorial tutorial;
    /// <summary>Slow motion, for a finishing blow.</summary>
    public bool slow;

    Transform trCaptainMe;
    Transform trCaptainYou;
    int crewDeckYou;

    void Awake()
    {
        Instance = this;
        this.map = Util.FindChildRecursive(this.gameObject, "Map");
        this.trCaptainMe = Util.FindChildRecursive(this.gameObject, "Captain_Me").transform;
        this.trCaptainYou = Util.FindChildRecursive(this.gameObject, "Captain_You").transform;
        this.pre_battle_dice6 = Resources.Load("UI/Ingame/Dice/BattleDice6") as GameObject;
        this.pre_battle_dice8 = Resources.Load("UI/Ingame/Dice/BattleDice8") as GameObject;
        this.tutorial = this.GetComponentInChildren<InGameTutorial>(true);
        this.tutorial.SetTutorialOff();
    }

    public void SetSlow(bool _slow)
    {
        this.slow = _slow;
    }

    /// <summary>
    /// Seats the player on the board: its tiles, the fortress skin and captain the player plays
    /// (the opponent's captain is not sent: captain 1 stands for it), and the opponent's crew deck.
    /// </summary>
    public void StartRoom(int _bbid)
    {
        TileManager.Instance.MakeTiles(_bbid, this.map.transform.GetChild(0));
        SkinDeckData.SkinSlot slot = MonoSingleton<MyUserData>.instance.srvData.skin_deck_info.skinSlots.Find(s => s.type == SkinType.Fortress);
        CPShopDesc skin = slot == null ? null : ConfigData.theLeagueTable.cp_shop.Find(p => p.idx == slot.idx);
        int prefab;
        this.playerSkin_fortress = skin != null && int.TryParse(skin.prefab, out prefab) ? prefab : 0;
        long captain = MonoSingleton<MyUserData>.instance.srvData.deckList[MonoSingleton<MyUserData>.instance.deckid - 1].deckdata.captainSlots[0].card_sid;
        this.capID_Me = Util.GetCardID_SID(RewardType.Reward_ITM_CaptainCard, captain);
        this.capWinSoundID_Me = "VO_captain_" + this.capID_Me + "_win";
        this.capWinSoundID_You = "VO_captain_" + this.capID_You + "_win";
        this.crewDeckYou = 4;
        this.ShowCrewDeck();
        this.UpdateBuildingCount();
    }

    public Transform GetTransformCaptainMe()
    {
        return this.trCaptainMe;
    }

    public Transform GetTransformCaptainYou()
    {
        return this.trCaptainYou;
    }

    public void HideCaptainMe()
    {
        this.trCaptainMe.gameObject.SetActive(false);
    }

    public void ShowCaptainMe()
    {
        this.trCaptainMe.gameObject.SetActive(true);
    }

    public void HideCaptainYou()
    {
        this.trCaptainYou.gameObject.SetActive(false);
    }

    public void ShowCaptainYou()
    {
        this.trCaptainYou.gameObject.SetActive(true);
    }

    /// <summary>
    /// Counts each side's standing fortresses.
    /// </summary>
    public void UpdateBuildingCount()
    {
        int me = 0, you = 0;
        long uid = MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.uid;
        foreach (BuildingController bc in this.map.GetComponentsInChildren<BuildingController>(true))
        {
            if (bc.level > 0 && bc.owner == uid)
                me++;
            else if (bc.level > 0)
                you++;
        }
        Util.FindChildRecursive(this.gameObject, "Label_Building_Me").GetComponent<UILabel>().text = me.ToString();
        Util.FindChildRecursive(this.gameObject, "Label_Building_You").GetComponent<UILabel>().text = you.ToString();
    }

    /// <summary>
    /// The opponent has used one crew card of its deck.
    /// </summary>
    public void RemoveCrewDeck()
    {
        this.crewDeckYou--;
        this.ShowCrewDeck();
    }

    void ShowCrewDeck()
    {
        Util.FindChildRecursive(this.gameObject, "Label_CrewDeck_You").GetComponent<UILabel>().text = this.crewDeckYou.ToString();
    }
}
