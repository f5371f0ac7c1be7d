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

    Transform trCaptainMe;
    Transform trCaptainYou;
    int crewDeckYou;

    void Awake()
    {
        Instance = this;
        this.map = Util.FindChildRecursive(this.gameObject, "Map");
        this.trCaptainMe = Util.FindChildRecursive(this.gameObject, "Captain_Me").transform;
        this.trCaptainYou = Util.FindChildRecursive(this.gameObject, "Captain_You").transform;
    }

    /// <summary>
    /// Seats the player on the board: its tiles, the fortress skin the player wears, and the
    /// opponent's crew deck.
    /// </summary>
    public void StartRoom(int _bbid)
    {
        TileManager.Instance.MakeTiles(_bbid, this.map.transform.GetChild(0));
        SkinDeckData.SkinSlot slot = MyUserData.instance.srvData.skin_deck_info.skinSlots.Find(s => s.type == SkinType.Fortress);
        CPShopDesc skin = slot == null ? null : ConfigData.theLeagueTable.cp_shop.Find(p => p.idx == slot.idx);
        int prefab;
        this.playerSkin_fortress = skin != null && int.TryParse(skin.prefab, out prefab) ? prefab : 0;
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
        long uid = MyUserData.instance.srvData.accPrimeIf.uid;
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
