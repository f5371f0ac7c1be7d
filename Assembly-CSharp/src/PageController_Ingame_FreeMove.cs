/*
 * Lifts four map and captain panels above other pages while the free-move page is open. Open
 * fetches the panels the first time it runs. SetDisplay then strips any earlier offset with % 100
 * and adds 100 times PageCount to each depth and sorting order. Close strips the offset again.
 */
using UnityEngine;

public class PageController_Ingame_FreeMove : PageController
{
    UIPanel pnTile;
    UIPanel pnBuilding;
    UIPanel pnCaptainMy;
    UIPanel pnCaptainOther;
    UILabel lbShipName;

    protected override void Awake()
    {
        base.Awake();

        lbShipName = Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>();
    }

    protected override void Open(int _pageCount)
    {
        PageCount = _pageCount;

        // Init runs only while pnTile is unset: it caches the map's first two child panels and the
        // two captain panels. Close reads these fields, so it relies on an earlier Open.
        if (pnTile == null)
            Init();

        SetDisplay();
    }

    void Init()
    {
        pnTile = GameGUIManager.Instance.map.transform.GetChild(0).GetComponent<UIPanel>();
        pnBuilding = GameGUIManager.Instance.map.transform.GetChild(1).GetComponent<UIPanel>();
        pnCaptainMy = GameGUIManager.Instance.GetTransformCaptainMe().GetComponent<UIPanel>();
        pnCaptainOther = GameGUIManager.Instance.GetTransformCaptainYou().GetComponent<UIPanel>();
    }

    public override void Close()
    {
        base.Close();

        // Taking % 100 restores the base values as long as those stay between 0 and 99; for
        // example, a depth of 305 goes back to 5.
        pnTile.depth = pnTile.depth % 100;
        pnBuilding.depth = pnBuilding.depth % 100;
        pnCaptainMy.depth = pnCaptainMy.depth % 100;
        pnCaptainOther.depth = pnCaptainOther.depth % 100;

        pnTile.sortingOrder = pnTile.sortingOrder % 100;
        pnBuilding.sortingOrder = pnBuilding.sortingOrder % 100;
        pnCaptainMy.sortingOrder = pnCaptainMy.sortingOrder % 100;
        pnCaptainOther.sortingOrder = pnCaptainOther.sortingOrder % 100;
    }

    public override void PageRefresh(string _name)
    {
        this.SetDisplay();
    }

    void SetPageData(string _data)
    {
    }

    private void SetDisplay()
    {
        pnTile.depth = pnTile.depth % 100;
        pnBuilding.depth = pnBuilding.depth % 100;
        pnCaptainMy.depth = pnCaptainMy.depth % 100;
        pnCaptainOther.depth = pnCaptainOther.depth % 100;

        pnTile.sortingOrder = pnTile.sortingOrder % 100;
        pnBuilding.sortingOrder = pnBuilding.sortingOrder % 100;
        pnCaptainMy.sortingOrder = pnCaptainMy.sortingOrder % 100;
        pnCaptainOther.sortingOrder = pnCaptainOther.sortingOrder % 100;

        // For example, a base depth of 5 with PageCount 3 becomes 305, and sorting order likewise.
        // The modulo step above keeps repeated refreshes from stacking offsets.
        pnTile.depth = pnTile.depth + (100 * PageCount);
        pnBuilding.depth = pnBuilding.depth + (100 * PageCount);
        pnCaptainMy.depth = pnCaptainMy.depth + (100 * PageCount);
        pnCaptainOther.depth = pnCaptainOther.depth + (100 * PageCount);

        pnTile.sortingOrder = pnTile.sortingOrder + (100 * PageCount);
        pnBuilding.sortingOrder = pnBuilding.sortingOrder + (100 * PageCount);
        pnCaptainMy.sortingOrder = pnCaptainMy.sortingOrder + (100 * PageCount);
        pnCaptainOther.sortingOrder = pnCaptainOther.sortingOrder + (100 * PageCount);
    }

    public void OnClickClose()
    {
    }

    //애니매이션 이벤트 호출
    public void PageAnimFinish()
    {

    }
}
