using System;
using System.Collections.Generic;
using DLL_Common.Enums;
using DLL_Common.UserAssets;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Names one mail by its row index.
    /// </summary>
    public class MailID
    {
        public long ridx;
    }

    /// <summary>
    /// One mail: why it came, its message, the item it carries and when it arrived.
    /// </summary>
    public class MailInfo
    {
        public long ridx;
        public MailBoxRcvType rcvtype;
        public MailCustomMsg msg = new MailCustomMsg();
        public ItemCommonDesc itm = new ItemCommonDesc();
        public DateTime recv_dt;
    }

    /// <summary>
    /// Request_MailBox_List
    /// </summary>
    public class Request_MailBox_List : ClientRequestHeader
    {
    }

    /// <summary>
    /// Response_MailBox_List
    /// </summary>
    public class Response_MailBox_List : ResponseHeader
    {
        public List<MailInfo> mails = new List<MailInfo>();
    }

    /// <summary>
    /// Request_MailBox_TakeItems
    /// </summary>
    public class Request_MailBox_TakeItems : ClientRequestHeader
    {
        public List<MailID> ids = new List<MailID>();
    }

    /// <summary>
    /// Response_MailBox_TakeItems: the mails taken and what their items changed.
    /// </summary>
    public class Response_MailBox_TakeItems : ResponseHeader
    {
        public List<MailID> ids = new List<MailID>();
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }
}
