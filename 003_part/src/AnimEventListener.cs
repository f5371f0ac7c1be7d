using UnityEngine;

/// <summary>
/// Sits beside an animator inside a page and hands the clip's end to the page.
/// </summary>
public class AnimEventListener : MonoBehaviour
{
    void OnCompleteAnimPage(string _name)
    {
        for (Transform t = this.transform.parent; t != null; t = t.parent)
        {
            if (t.GetComponent<PageController>() != null)
            {
                t.gameObject.SendMessage("OnCompleteAnimPage", _name);
                return;
            }
        }
    }
}
