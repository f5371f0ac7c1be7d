using UnityEngine;

/// <summary>
/// Base of every page. PageManager opens it with its place on the page stack and closes it.
/// </summary>
public class PageController : MonoBehaviour
{
    public int PageCount;
    /// <summary>A page draws from baseCount + PageCount * basePer up.</summary>
    protected int baseCount = 0;
    protected int basePer = 100;

    protected virtual void Awake()
    {
    }

    protected virtual void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
    }

    public virtual void Close()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void PageRefresh(string _name)
    {
    }

    internal void OpenPage(int _pageCount)
    {
        this.Open(_pageCount);
    }

    protected void SetPageSortingOrder(int _order)
    {
        foreach (UIPanel panel in this.GetComponentsInChildren<UIPanel>(true))
            panel.sortingOrder = _order;
    }
}
