using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DLL_DataTables;
using DLL_Common.Enums;
using DLL_Common.UserAssets;

/// <summary>
/// Helpers the scripts share: child lookup, attaching, captions.
/// </summary>
public static class Util
{
    static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    /// <summary>
    /// The first descendant of _parent with that name, inactive ones included; null when none.
    /// </summary>
    public static Transform FindChildRecursive(Transform _parent, string _name)
    {
        Transform found = _parent.Find(_name);
        if (found != null)
            return found;
        foreach (Transform child in _parent)
        {
            found = FindChildRecursive(child, _name);
            if (found != null)
                return found;
        }
        return null;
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
            cards.AddRange(MyUserData.instance.srvData.captainCardList.ConvertAll(c => (CardItem)c));
        if (_type == RewardType.Reward_ITM_CrewCard)
            cards.AddRange(MyUserData.instance.srvData.crewCardList.ConvertAll(c => (CardItem)c));
        if (_type == RewardType.Reward_ITM_ShipCard)
            cards.AddRange(MyUserData.instance.srvData.shipCardList.ConvertAll(c => (CardItem)c));
        CardItem card = cards.Find(c => c.SID == _sid);
        return card == null ? 0 : card.ID;
    }
}
