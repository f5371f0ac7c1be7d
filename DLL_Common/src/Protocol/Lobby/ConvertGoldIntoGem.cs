using DLL_Common.UserAssets;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Request_ConvertGoldIntoGem: buys the missing gold with gems.
    /// </summary>
    public class Request_ConvertGoldIntoGem : ClientRequestHeader
    {
        public int need_gold;
    }

    /// <summary>
    /// Response_ConvertGoldIntoGem
    /// </summary>
    public class Response_ConvertGoldIntoGem : ResponseHeader
    {
        public int need_gold;
        public int spent_gem;
        public FinanceAssetWallets synch_fcPack = new FinanceAssetWallets();
    }
}
