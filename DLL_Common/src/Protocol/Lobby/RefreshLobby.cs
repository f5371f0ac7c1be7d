/*
 * Lobby refresh exchange. The request sends a language name that defaults to "English". The
 * response returns a subset of the check-in fields plus noti_msg.
 */
using System;
using System.Collections.Generic;
using DLL_Common.Shops;
using DLL_Common.UserAssets;
using DLL_Common.UserAssets.KeyValueProperties;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Request_RefreshLobby
    /// </summary>
    public class Request_RefreshLobby : ClientRequestHeader
    {
        public string lang = "English";
    }

    public class Response_RefreshLobby : ResponseHeader
    {
        public DateTime srvTime;
        public int Mail_NewCount;
        public bool bLimitGold = false;
        public string noti_msg;

        /// <summary>
        /// BCC, banner and noti_msg have no initializer and may arrive null, while fcPack is built
        /// with all three currency entries.
        /// </summary>
        public BonusChestsCabinet BCC;

        public FinanceAssetWallets fcPack = new FinanceAssetWallets();
        public List<TicketAssets> tcList = new List<TicketAssets>();

        public List<int> roadmap_list = new List<int>();
        public MiniBanner banner = null;
        public ExperienceModeInfo experience_mode = new ExperienceModeInfo();

    }
}
