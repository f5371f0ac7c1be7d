using UnityEngine;

/// <summary>
/// Sits beside an animator inside a page and hands the clip's events to parent, or else to the
/// page it is in.
/// </summary>
public class AnimEventListener : MonoBehaviour
{
    public GameObject parent;

    void Forward(string _event, string _name)
    {
        for (Transform t = this.transform.parent; this.parent == null && t != null; t = t.parent)
        {
            if (t.GetComponent<PageController>() != null)
                this.parent = t.gameObject;
        }
        if (this.parent != null)
            this.parent.SendMessage(_event, _name);
    }

    void OnCompleteAnimPage(string _name)
    {
        this.Forward("OnCompleteAnimPage", _name);
    }

    void dice_damage(string _name)
    {
        this.Forward("dice_damage", _name);
    }

    void dice_disappear(string _name)
    {
        this.Forward("dice_disappear", _name);
    }
}
