/*
 * Asks the player whether to pay a siege toll. SetPageData writes the notice's toll into the gold
 * label on the pay button, and SetPageDele stores a callback. Yes reports true, while No and the
 * close button both report false; each then closes the page through PageManager.
 */
using UnityEngine;

public class PageController_Ingame_Battle_Tile_Ask : PageControllerPopupYesNo
{
    DeleGenericOneParam<bool> deleBattle;
    UIButton btPayToll;
    UILabel lbPayToll;

    protected override void Awake()
    {
        base.Awake();

        btPayToll = Util.FindChildRecursive(this.gameObject, "Button_Paytoll").GetComponent<UIButton>();
        lbPayToll = Util.FindChildRecursive(btPayToll.transform, "Label_Gold_Num").GetComponent<UILabel>();
    }

    public override void Close()
    {
        // The object is hidden before the base close runs.
        this.gameObject.SetActive(false);
        base.Close();
    }

    void SetDisplay()
    {

    }

    void SetPageData(DLL_Common.Protocol.GameRoom.Notice_SiegeWarAsk _notice)
    {
        lbPayToll.text = _notice.toll.ToString();
    }

    void SetPageDele(DeleGenericOneParam<bool> _dele)
    {
        deleBattle = _dele;
    }

    public override void OnClickYes()
    {
        // The callback is optional; without one the page still closes.
        if (deleBattle != null)
            deleBattle(true);

        PageManager.Instance.ClosePage(this.gameObject.name);
    }

    public override void OnClickNo()
    {
        if (deleBattle != null)
            deleBattle(false);

        PageManager.Instance.ClosePage(this.gameObject.name);
    }

    public override void OnClickClose()
    {
        if (deleBattle != null)
            deleBattle(false);

        PageManager.Instance.ClosePage(this.gameObject.name);
    }
}
