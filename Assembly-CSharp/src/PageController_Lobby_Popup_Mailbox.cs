/*
 * Mailbox popup that lists mails from the lobby server and lets each one be claimed. Opening sends
 * a list request; GetMailBoxList then builds one row per mail from a prefab, newest first, and
 * toggles the empty marker. Claiming a row removes it at once, opens a gacha popup and sends a
 * take request for that mail's ridx. Closing passes the row count to the lobby mail dot and
 * destroys every row, so the next open starts from an empty grid.
 */
using UnityEngine;


using DLL_Common.Protocol.Lobby;

using System.Collections.Generic;

using System.Linq;

using System;

using DLL_DataTables.DropContainers;



public class PageController_Lobby_Popup_Mailbox : PageController

{

    private UIScrollView sv;

    private UIPanel scroll_panel;

    UIGrid grid;

    private Transform trRootMail;

    GameObject pre_mail;

    /// <summary>
    /// Recomputed after every change to the rows.
    /// </summary>
    GridCullContorller grid_cull;



    public PageController_Lobby_Popup_Mailbox() { }



    protected override void Awake()

    {

        base.Awake();



        sv = GetComponentInChildren<UIScrollView>();

        scroll_panel = sv.GetComponent<UIPanel>();

        grid = GetComponentInChildren<UIGrid>();

        grid_cull = grid.GetComponent<GridCullContorller>();

        trRootMail = grid.transform;



        EventDelegate evt_close = new EventDelegate(this, "OnClickClose");

        UIButton btn_close = Util.FindChildRecursive(gameObject, "Button_Close").GetComponent<UIButton>();

        btn_close.onClick.Add(evt_close);



        // Prefab for one mail row. It is loaded once from Resources and cloned for each mail.
        pre_mail = Resources.Load("LobbyItem/Popup_Mailbox_Mail") as GameObject;

    }



    protected override void Open(int _pageCount)

    {

        PageCount = _pageCount;



        // No rows are built here; they appear when GetMailBoxList receives the response.
        WebSocketStateLobby.Instance.Request_MailBox_List();

    }



    public override void Close()

    {

        base.Close();

        // Counted before destruction, so the dot receives the number of rows still unclaimed at
        // close.
        int size = grid.transform.childCount;

        LobbyGUIManager.Instance.UpdateMail_Dot(size);

        for (int i = 0; i < size; i++)

        {

            // Every row is switched back on before the grid's child list is taken and each row is
            // removed and destroyed.
            grid.transform.GetChild(i).gameObject.SetActive(true);

        }

        foreach (Transform tr in grid.GetChildList())

        {

            grid.RemoveChild(tr);

            Destroy(tr.gameObject);

        }

    }



    #region ------------------------------ page data ------------------------------

    void SetPageData(string _result)

    {

    }

    #endregion



    #region ------------------------------ page message ------------------------------

    public override void PageRefresh(string _name)

    {

    }

    #endregion



    #region ------------------------------ event ------------------------------



    void OnClickClose()

    {

        PageManager.Instance.ClosePage(gameObject.name);

    }



    void GetMailBoxList(Response_MailBox_List _res)

    {

        // Sorted by recv_dt in descending order, so the newest mail comes first in the grid.
        var mails = _res.mails.OrderByDescending(p => p.recv_dt);

        foreach (var mail in mails)

        {

            GameObject mailObj = GameObject.Instantiate(pre_mail);

            Util.AttachTransform(mailObj, trRootMail);

            mailObj.SetActive(false);

            mailObj.SetActive(true);

            mailObj.GetComponent<MailController>().SetMail(mail, this);

        }



        if (_res.mails.Count > 0)

            Util.FindChildRecursive(gameObject, "Empty").SetActive(false);

        else

            Util.FindChildRecursive(gameObject, "Empty").SetActive(true);



        sv.ResetPosition();

        grid.Reposition();

        grid_cull.SetCull();

    }



    void OnClickReceiveMail(MailController _mail)

    {

        // Destroy takes effect only at the end of the frame. The row is unparented first so it is
        // left out of the Reposition and the child count below.
        _mail.gameObject.transform.parent = null;

        Destroy(_mail.gameObject);

        grid.Reposition();

        sv.RestrictBounds_RemoveItem();

        grid_cull.SetCull();



        // Chest rewards open the box_open popup of the chest whose id is in itm.v1. Every other
        // reward type opens the plain gacha popup.
        if (_mail.mail.itm.type == MyConstants.RewardType.TreasureChest)

        {

            TCBoxPrimeInfo BoxinitData = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == _mail.mail.itm.v1);

            Debug.Log(BoxinitData.box_open);

            PageManager.Instance.OpenPageParam<string>("Popup_Gacha_Open", BoxinitData.box_open, null);

        }

        else

            PageManager.Instance.OpenPage("Popup_Gacha", string.Empty, null);



        // The claim is sent as a list holding only this mail's ridx. The row is already gone
        // locally before the server answers.
        List<DLL_Common.Protocol.Lobby.MailID> lsIds = new List<DLL_Common.Protocol.Lobby.MailID>();

        DLL_Common.Protocol.Lobby.MailID ridx = new DLL_Common.Protocol.Lobby.MailID();

        ridx.ridx = _mail.mail.ridx;

        lsIds.Add(ridx);

        WebSocketStateLobby.Instance.Request_MailBox_TakeItems(lsIds);



        // Shows the empty marker once the last row has been claimed.
        if (grid.GetChildList().Count < 1)

            Util.FindChildRecursive(gameObject, "Empty").SetActive(true);

    }



    void OnClickReceiveAll()

    {



    }



    #endregion



}
