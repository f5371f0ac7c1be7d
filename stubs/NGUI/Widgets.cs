// Stand-in for NGUI's widgets: data holders that the screen prints (labels, sprites, buttons,
// toggles), a button or toggle that runs its EventDelegates on OnClick, and the grid, panel and
// scroll view that the scripts lay out.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
    protected override string Shown() { return "label " + name + ": " + text; }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    protected override string Shown() { return "sprite " + name + ": " + spriteName; }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    void OnClick() { if (enabled && isEnabled) EventDelegate.Execute(onClick); }
    protected override string Shown() { return "button " + name + (enabled && isEnabled ? "" : " (off)"); }
}

/// <summary>A toggle: a tap sets it on; Set changes it and tells its listeners when asked.</summary>
public class UIToggle : MonoBehaviour
{
    public bool value;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public void Set(bool state, bool notify)
    {
        if (value == state) return;
        value = state;
        if (notify) EventDelegate.Execute(onChange);
    }

    void OnClick() { Set(true, true); }
    protected override string Shown() { return "toggle " + name + (value ? " (on)" : ""); }
}

public class UIAtlas : MonoBehaviour
{
}

/// <summary>A panel shows only what lies in its clip area: clipSize around clipOffset.</summary>
public class UIPanel : MonoBehaviour
{
    public int depth;
    public int sortingOrder;
    public Vector2 clipOffset;
    /// <summary>A placeholder's clip area, 1000 high: a grid's first three rows (200 a row).</summary>
    public Vector2 clipSize = new Vector2(1000f, 1000f);

    public void Refresh() { }

    public bool IsVisible(Vector3 worldPos)
    {
        Vector3 p = worldPos - transform.position;
        return Mathf.Abs(p.x - clipOffset.x) <= clipSize.x / 2 && Mathf.Abs(p.y - clipOffset.y) <= clipSize.y / 2;
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
    public void RestrictBounds_RemoveItem() { }
}

/// <summary>A grid lays its children out in order; Reposition puts them in their sorted order, a line
/// of maxPerLine rows every cellHeight downward.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Sorting sorting = Sorting.None;
    public float cellHeight = 200f;
    /// <summary>Rows per line; a placeholder grid lays one row a line.</summary>
    public int maxPerLine = 1;
    public System.Comparison<Transform> onCustomSort;
    public bool hideInactive;

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        if (sorting == Sorting.Alphabetic) list = list.OrderBy(t => t.name).ToList();
        else if (sorting == Sorting.Custom && onCustomSort != null) list = list.OrderBy(t => t, Comparer<Transform>.Create(onCustomSort)).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetAsLastSibling();
            list[i].localPosition = new Vector3(0f, -cellHeight * (i / maxPerLine), 0f);
        }
    }

    /// <summary>The children in order, a copy that may be changed while the grid is.</summary>
    public List<Transform> GetChildList()
    {
        return transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
    }

    public bool RemoveChild(Transform t) { return GetChildList().Contains(t); }
}

/// <summary>Moves a panel toward its target; the stand-in puts it there at once.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UISlider : UIProgressBar
{
}

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t) Object.Destroy(child.gameObject);
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>Runs its EventDelegates when the object it sits on is pressed or released.</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
    protected override string Shown() { return "trigger " + name; }
}

/// <summary>Turns its object from one rotation to another over its duration while enabled.</summary>
public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to = new Vector3(0, 0, 180);
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    public void ResetToBeginning()
    {
        factor = 0;
        value = Quaternion.Euler(from);
    }

    public void PlayForward() { enabled = true; }

    void Update()
    {
        factor = Mathf.Min(1f, factor + Time.deltaTime / duration);
        value = Quaternion.Euler(from + (to - from) * factor);
        if (factor < 1f) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}
