/*
 * Event card page that finds its description label on Awake. SetDisplay and the click and
 * animation hooks are empty, so the page acts only on Close, where a delegate set through
 * SetPageDele receives a fixed message.
 */
using DLL_Common.Protocol.GameRoom;
using System.Collections;
using UnityEngine;

public class PageController_Ingame_EventCard : PageController
{
    public DeleGenericOneParam<string> deleTest;

    UILabel lbContents;

    protected override void Awake()
    {
        base.Awake();
        lbContents = Util.FindChildRecursive(this.gameObject, "Label_Descriptiion").GetComponent<UILabel>();
    }

    protected override void Open(int _pageCount)
    {
        PageCount = _pageCount;

        SetDisplay();
    }

    public override void Close()
    {
        base.Close();

        if (deleTest != null)
            deleTest("success other type send");
    }

    public override void PageRefresh(string _name)
    {
        this.SetDisplay();
    }

    private void SetDisplay()
    {
    }

    void SetPageDele(DeleGenericOneParam<string> _dele)
    {
        deleTest = _dele;
    }

    public void OnClickClose()
    {
    }

    //애니매이션 이벤트 호출
    public void PageAnimFinish()
    {
    }

    /// <summary>
    /// Closes this page through PageManager two seconds after the coroutine is started.
    /// </summary>
    IEnumerator TestMethode()
    {
        yield return new WaitForSeconds(2.0f);

        PageManager.Instance.ClosePage(this.gameObject.name);
    }

}
