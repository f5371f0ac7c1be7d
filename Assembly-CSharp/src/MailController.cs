/*
 * Shows one mailbox entry and wires its receive button. A click calls OnClickReceiveMail on the
 * mailbox page with this controller as the argument, and the page can read the mail from the
 * public mail field.
 */
using UnityEngine;
using DLL_Common.Enums;
using DLL_Common.Protocol.Lobby;

/// <summary>
/// One mail row: its message, item and date; its receive button hands the row to the mailbox.
/// </summary>
public class MailController : MonoBehaviour
{
    public MailInfo mail;

    public void SetMail(MailInfo _mail, PageController_Lobby_Popup_Mailbox _page)
    {
        this.mail = _mail;

        // The caption text serves as a format string filled with the message's values. If there
        // are fewer values than placeholders, string.Format throws.
        Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>().text = string.Format(Util.GetCaption(_mail.msg.caption), _mail.msg.values.ToArray());
        Util.FindChildRecursive(this.gameObject, "Label_Item").GetComponent<UILabel>().text = ItemText(_mail);
        Util.FindChildRecursive(this.gameObject, "Label_Date").GetComponent<UILabel>().text = _mail.recv_dt.ToString("yyyy-MM-dd HH:mm");

        UIButton receive = Util.FindChildRecursive(this.gameObject, "Button_Receive").GetComponent<UIButton>();
        // Clearing first means a reused row does not also fire for the mail it showed before.
        receive.onClick.Clear();
        EventDelegate del = new EventDelegate(_page, "OnClickReceiveMail");
        del.parameters[0].value = this;
        receive.onClick.Add(del);
    }

    static string ItemText(MailInfo _mail)
    {
        // A treasure chest shows a count from v2, as in "name x3". Any other reward shows the
        // amount in v1 with separators, as in "name 1,500".
        if (_mail.itm.type == MyConstants.RewardType.TreasureChest)
            return Util.GetItemName(_mail.itm) + " x" + _mail.itm.v2;
        return Util.GetItemName(_mail.itm) + " " + _mail.itm.v1.ToString("N0");
    }
}
