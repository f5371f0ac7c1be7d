using UnityEngine;

/// <summary>
/// Keeps active only the grid's rows that its scroll panel can show.
/// </summary>
public class GridCullContorller : MonoBehaviour
{
    public void SetCull()
    {
        UIPanel panel = this.FindPanel();
        foreach (Transform row in this.transform)
            row.gameObject.SetActive(panel == null || panel.IsVisible(row.position));
    }

    UIPanel FindPanel()
    {
        for (Transform t = this.transform; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (panel != null)
                return panel;
        }
        return null;
    }
}
