// Stand-in for NGUI's widgets: data holders that the screen prints (labels, sprites, buttons,
// toggles), a button or toggle that runs its EventDelegates on OnClick, an event trigger on
// OnPress, and the grid and panel that the scripts lay out.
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
    public string spriteName = "";
    protected override string Shown() { return "sprite " + name + ": " + spriteName; }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
    protected override string Shown() { return "button " + name + (isEnabled ? "" : " (off)"); }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public int sortingOrder;
}

public class UIGrid : MonoBehaviour
{
    /// <summary>Lays the children out in order; here the order is the layout.</summary>
    public void Reposition() { }

    public List<Transform> GetChildList()
    {
        return transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
    }
}
