using System.Collections.Generic;
using UnityEngine;
using DLL_DataTables;
using DLL_Common.Enums;

/// <summary>
/// Helpers the scripts share: child lookup, attaching, captions.
/// </summary>
public static class Util
{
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
}
