/*
 * Looks up NGUI widgets under this object by child name. Buttons are cached: InitComponent fills
 * the cache from every child button, inactive ones included, and GetButton adds any it finds
 * later. Labels and sprites are searched again on every call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds a page's buttons by name once and keeps them; finds its labels and sprites by name.
/// </summary>
public class UtilComponent : MonoBehaviour
{
    readonly Dictionary<string, UIButton> buttons = new Dictionary<string, UIButton>();

    public void InitComponent()
    {
        foreach (UIButton button in this.GetComponentsInChildren<UIButton>(true))
            this.buttons[button.name] = button;
    }

    public UIButton GetButton(string _name)
    {
        UIButton button;
        if (!this.buttons.TryGetValue(_name, out button))
        {
            button = Util.FindChildRecursive(this.gameObject, _name).GetComponent<UIButton>();
            // If the child exists but has no UIButton, null is cached, and later calls return it
            // without searching again.
            this.buttons[_name] = button;
        }
        return button;
    }

    public UILabel GetLabel(string _name)
    {
        return Util.FindChildRecursive(this.gameObject, _name).GetComponent<UILabel>();
    }

    public UISprite GetSprite(string _name)
    {
        return Util.FindChildRecursive(this.gameObject, _name).GetComponent<UISprite>();
    }
}
