using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DLL_DataTables;
using DLL_Common.Enums;
using DLL_Common.UserAssets;
using DLL_DataTables.UserAssets;

/// <summary>
/// Helpers the scripts share: child lookup, attaching, captions.
/// </summary>
public static class Util
{
    static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    /// <summary>A builder the scripts share; empty it before use.</summary>
    public static StringBuilder sb = new StringBuilder();

    public static void Log(object _message, LogOption _option = LogOption.Normal, string _color = null)
    {
        if (_option == LogOption.Error)
            Debug.LogError(_message);
        else
            Debug.Log(_message);
    }

    /// <summary>
    /// A skill effect (Resources/UI/Effect/name) played on _tr, drawn at _order.
    /// </summary>
    public static GameObject ShowSkillEffect(string _name, Transform _tr, int _order, DeleGenericNoParam _dele)
    {
        GameObject effect = ObjectLoader.Instance.MakeGO("UI/Effect/" + _name);
        AttachTransform(effect, _tr);
        foreach (UIPanel panel in effect.GetComponentsInChildren<UIPanel>(true))
            panel.sortingOrder = _order;
        if (_dele != null)
            _dele();
        return effect;
    }

    public static GameObject ShowSkillEffect_BattleBuff(string _name, Transform _tr, int _order, DeleGenericNoParam _dele)
    {
        return ShowSkillEffect(_name, _tr, _order, _dele);
    }

    /// <summary>
    /// Whether the skin is on one of the player's skin slots.
    /// </summary>
    public static bool isWearSkin(int _idx)
    {
        return MonoSingleton<MyUserData>.instance.srvData.skin_deck_info.skinSlots.Exists(s => s.idx == _idx);
    }

    /// <summary>
    /// The first descendant of _parent with that name, depth first, inactive ones included; else
    /// _parent's Find, null when it has no such child.
    /// </summary>
    public static Transform FindChildRecursive(Transform _parent, string _name)
    {
        foreach (Transform t in _parent.GetComponentsInChildren<Transform>(true))
        {
            if (t != _parent && t.name == _name)
                return t;
        }
        return _parent.Find(_name);
    }

    public static GameObject FindChildRecursive(GameObject _parent, string _name)
    {
        Transform found = FindChildRecursive(_parent.transform, _name);
        return found == null ? null : found.gameObject;
    }

    /// <summary>
    /// Puts _child under _parent with an identity local transform.
    /// </summary>
    public static void AttachTransform(GameObject _child, Transform _parent)
    {
        _child.transform.SetParent(_parent, false);
        _child.transform.localPosition = Vector3.zero;
        _child.transform.localRotation = Quaternion.identity;
        _child.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The caption in the player's language, from the caption tables; the id itself when no row
    /// has it.
    /// </summary>
    public static string GetCaption(string _id)
    {
        bool korean = MonoSingleton<MyUserData>.instance.language == SystemLanguage.ko;
        CaptionData caption = ConfigData.theCaptionTable.caption_list.Find(c => c.caption_id == _id);
        if (caption != null)
            return korean ? caption.korean : caption.english;
        CaptionSystemData system = ConfigData.theCaptionSystemTable.caption_system.Find(c => c.caption_id == _id);
        if (system != null)
            return korean ? system.korean : system.english;
        return _id;
    }

    /// <summary>
    /// A remaining time as days and hh:mm:ss, e.g. 90061 seconds gives "1d 01:01:01"; under a day
    /// the days are left out.
    /// </summary>
    public static string GetStringTimerUnit_Day(long _sec)
    {
        if (_sec < 0)
            _sec = 0;
        long days = _sec / 86400;
        string time = string.Format("{0:00}:{1:00}:{2:00}", _sec % 86400 / 3600, _sec % 3600 / 60, _sec % 60);
        return days > 0 ? days + "d " + time : time;
    }

    /// <summary>
    /// One WaitForSeconds per length, shared.
    /// </summary>
    public static WaitForSeconds GetWaitForSeconds(float _sec)
    {
        WaitForSeconds wait;
        if (!waits.TryGetValue(_sec, out wait))
        {
            wait = new WaitForSeconds(_sec);
            waits.Add(_sec, wait);
        }
        return wait;
    }

    /// <summary>
    /// The card id of the player's card with that serial, 0 when the player has none.
    /// </summary>
    public static int GetCardID_SID(RewardType _type, long _sid)
    {
        List<CardItem> cards = new List<CardItem>();
        if (_type == RewardType.Reward_ITM_CaptainCard)
            cards.AddRange(MonoSingleton<MyUserData>.instance.srvData.captainCardList.ConvertAll(c => (CardItem)c));
        if (_type == RewardType.Reward_ITM_CrewCard)
            cards.AddRange(MonoSingleton<MyUserData>.instance.srvData.crewCardList.ConvertAll(c => (CardItem)c));
        if (_type == RewardType.Reward_ITM_ShipCard)
            cards.AddRange(MonoSingleton<MyUserData>.instance.srvData.shipCardList.ConvertAll(c => (CardItem)c));
        CardItem card = cards.Find(c => c.SID == _sid);
        return card == null ? 0 : card.ID;
    }

    /// <summary>
    /// An item's name: a chest's, a card's or a dice's own, else its reward type's caption.
    /// </summary>
    public static string GetItemName(ItemCommonDesc _itm)
    {
        switch ((RewardType)_itm.type)
        {
            case RewardType.Reward_Pack_TCBox:
                DLL_DataTables.DropContainers.TCBoxPrimeInfo box = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == _itm.v1);
                return box != null ? GetCaption(box.name) : _itm.v1.ToString();
            case RewardType.Reward_ITM_CaptainCard:
            case RewardType.Reward_ITM_CrewCard:
            case RewardType.Reward_ITM_ShipCard:
                return GetCardName_ID(_itm.v1);
            case RewardType.Reward_ITM_MovingDice:
                return GetCaption(ConfigData.theDiceDataTable.movedice_list.Find(p => p.idx == _itm.v1).name);
        }
        return GetCaption("reward_" + (RewardType)_itm.type);
    }

    /// <summary>How many: a currency's amount (v1), a chest's or a card's copies (v2, at least one).</summary>
    public static int GetItemCount(ItemCommonDesc _itm)
    {
        RewardType type = (RewardType)_itm.type;
        return type == RewardType.Reward_FC_Gold || type == RewardType.Reward_FC_Gem || type == RewardType.Reward_FC_CP ? _itm.v1 : System.Math.Max(1, _itm.v2);
    }

    /// <summary>
    /// A card by id, from the crew, captain or ship table: its name, icon, grade (the crew grade,
    /// 5 for a captain, 6 for a ship) and its rows per level (level, copies to the next, skill);
    /// no name when no table has it.
    /// </summary>
    class CardInfo
    {
        public string name;
        public string icon;
        public int grade;
        public List<int[]> levels = new List<int[]>();
    }

    static CardInfo FindCard(int _id)
    {
        CardInfo info = new CardInfo();
        CrewCardDesc crew = ConfigData.theCrewCardDataTable.card_list.Find(c => c.cidx == _id);
        CaptainCardDesc captain = ConfigData.theCaptainCardDataTable.card_list.Find(c => c.cidx == _id);
        ShipCardDesc ship = ConfigData.theShipCardDataTable.card_list.Find(c => c.cidx == _id);
        if (crew != null)
        {
            info.name = crew.c_name; info.icon = crew.icon; info.grade = crew.grade;
            info.levels = ConfigData.theCrewCardDataTable.card_lvlist.FindAll(l => l.cidx == _id).ConvertAll(l => new[] { l.clv, l.u_cnt, l.as_id });
        }
        else if (captain != null)
        {
            info.name = captain.c_name; info.icon = captain.icon; info.grade = 5;
            info.levels = ConfigData.theCaptainCardDataTable.card_lvlist.FindAll(l => l.cidx == _id).ConvertAll(l => new[] { l.clv, l.u_cnt, l.as_id });
        }
        else if (ship != null)
        {
            info.name = ship.c_name; info.icon = ship.icon; info.grade = 6;
            info.levels = ConfigData.theShipCardDataTable.card_lvlist.FindAll(l => l.cidx == _id).ConvertAll(l => new[] { l.lv, l.u_cnt, l.as_id });
        }
        return info;
    }

    /// <summary>The player's card of that id, null when the player has none.</summary>
    static CardItem MyCard(int _id)
    {
        List<CardItem> cards = new List<CardItem>();
        cards.AddRange(MonoSingleton<MyUserData>.instance.srvData.captainCardList.ConvertAll(c => (CardItem)c));
        cards.AddRange(MonoSingleton<MyUserData>.instance.srvData.crewCardList.ConvertAll(c => (CardItem)c));
        cards.AddRange(MonoSingleton<MyUserData>.instance.srvData.shipCardList.ConvertAll(c => (CardItem)c));
        return cards.Find(c => c.ID == _id);
    }

    public static string GetCardName_ID(int _id)
    {
        CardInfo card = FindCard(_id);
        return card.name != null ? GetCaption(card.name) : string.Empty;
    }

    public static string GetCardIcon_ID(int _id)
    {
        return FindCard(_id).icon;
    }

    public static int GetCardGrade_ID(int _id)
    {
        return FindCard(_id).grade;
    }

    /// <summary>The player's level of the card, -1 when the player has none.</summary>
    public static int GetCardLevel_ID(int _id)
    {
        CardItem card = MyCard(_id);
        return card == null ? -1 : card.Lv;
    }

    /// <summary>The copies the player holds toward the next level.</summary>
    public static int GetCardCurCount_ID(int _id)
    {
        CardItem card = MyCard(_id);
        return card == null ? 0 : card.Cnt;
    }

    /// <summary>The copies the next level needs; -1 once the card is at its last level.</summary>
    public static int GetCardMaxCount_ID(int _id)
    {
        List<int[]> levels = FindCard(_id).levels;
        CardItem card = MyCard(_id);
        int lv = card == null ? 1 : card.Lv;
        int[] row = levels.Find(l => l[0] == lv);
        if (row == null || !levels.Exists(l => l[0] == lv + 1))
            return -1;
        return row[1];
    }

    /// <summary>The copies still to collect until the card's last level.</summary>
    public static int GetRemainCardCount(int _id)
    {
        List<int[]> levels = FindCard(_id).levels;
        CardItem card = MyCard(_id);
        int lv = card == null ? 1 : card.Lv;
        int need = 0;
        foreach (int[] row in levels)
        {
            if (row[0] >= lv && levels.Exists(l => l[0] == row[0] + 1))
                need += row[1];
        }
        return need - (card == null ? 0 : card.Cnt);
    }

    /// <summary>The skill of the player's level of the card, -1 when the player has none.</summary>
    public static int GetCardCurSkill_ID(int _id)
    {
        CardItem card = MyCard(_id);
        int[] row = card == null ? null : FindCard(_id).levels.Find(l => l[0] == card.Lv);
        return row == null ? -1 : row[2];
    }

    public static int GetCardLv1Skill_ID(int _id)
    {
        int[] row = FindCard(_id).levels.Find(l => l[0] == 1);
        return row == null ? -1 : row[2];
    }
}
