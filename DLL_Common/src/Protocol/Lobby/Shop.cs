using System.Collections.Generic;
using DLL_Common.Enums;
using DLL_Common.Shops;
using DLL_Common.UserAssets;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Request_Shop_Enter
    /// </summary>
    public class Request_Shop_Enter : ClientRequestHeader
    {
    }

    /// <summary>
    /// Response_Shop_Enter: the shop's packages, gems and daily cards as the server sells them now.
    /// </summary>
    public class Response_Shop_Enter : ResponseHeader
    {
        public List<PackageProduct> thePackageList = new List<PackageProduct>();
        public List<CommonProduct> theCommon_GemList = new List<CommonProduct>();
        public DailyCardCorner theDailyCardCorner = new DailyCardCorner();
    }

    /// <summary>
    /// Request_Shop_CheckDate: is the product still on sale.
    /// </summary>
    public class Request_Shop_CheckDate : ClientRequestHeader
    {
        public ShopCorner corner;
        public long sicode;
    }

    /// <summary>
    /// Response_Shop_CheckDate
    /// </summary>
    public class Response_Shop_CheckDate : ResponseHeader
    {
        public ShopCorner corner;
        public long sicode;
    }

    /// <summary>
    /// Request_Shop_CommonProduct_Buy: bStable when the product is one of the stable table's.
    /// </summary>
    public class Request_Shop_CommonProduct_Buy : ClientRequestHeader
    {
        public long sicode;
        public bool bStable;
    }

    /// <summary>
    /// Response_Shop_CommonProduct_Buy
    /// </summary>
    public class Response_Shop_CommonProduct_Buy : ResponseHeader
    {
        public long sicode;
        /// <summary>A daily card's order as it is after the purchase; null for other products.</summary>
        public DailyCardInnerList daily;
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_Shop_CommonPackage_Buy
    /// </summary>
    public class Request_Shop_CommonPackage_Buy : ClientRequestHeader
    {
        public ShopCorner corner;
        public long sicode;
    }

    /// <summary>
    /// Response_Shop_CommonPackage_Buy: the package as it is after the purchase.
    /// </summary>
    public class Response_Shop_CommonPackage_Buy : ResponseHeader
    {
        public PackageProduct package = new PackageProduct();
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_Shop_TreasureBox_Buy
    /// </summary>
    public class Request_Shop_TreasureBox_Buy : ClientRequestHeader
    {
        public long sicode;
    }

    /// <summary>
    /// Response_Shop_TreasureBox_Buy: what the opened box gave.
    /// </summary>
    public class Response_Shop_TreasureBox_Buy : ResponseHeader
    {
        public long sicode;
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_Skin_Buy
    /// </summary>
    public class Request_Skin_Buy : ClientRequestHeader
    {
        public int idx;
    }

    /// <summary>
    /// Response_Skin_Buy
    /// </summary>
    public class Response_Skin_Buy : ResponseHeader
    {
        public SkinInfo skin = new SkinInfo();
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_Skin_Wear: bWear puts the skin on, otherwise takes it off.
    /// </summary>
    public class Request_Skin_Wear : ClientRequestHeader
    {
        public SkinType type;
        public int idx;
        public bool bWear;
    }

    /// <summary>
    /// Response_Skin_Wear: the skin slots, and the skins with their seconds left now.
    /// </summary>
    public class Response_Skin_Wear : ResponseHeader
    {
        public SkinDeckData skin_deck_info = new SkinDeckData();
        public List<SkinInfo> skin_list = new List<SkinInfo>();
    }

    /// <summary>
    /// Request_Purchase_Prepare: opens a store purchase on the server.
    /// </summary>
    public class Request_Purchase_Prepare : ClientRequestHeader
    {
        public ShopCorner corner;
        public long sicode;
        public int pk_type;
        public int pktype;
    }

    /// <summary>
    /// Response_Purchase_Prepare: the purchase's sequence.
    /// </summary>
    public class Response_Purchase_Prepare : ResponseHeader
    {
        public long sequence;
    }

    /// <summary>
    /// Request_Purchase_Success: the store's receipt for the purchase.
    /// </summary>
    public class Request_Purchase_Success : ClientRequestHeader
    {
        public string receipt;
        public long sequence;
        public string signature;
    }

    /// <summary>
    /// Response_Purchase_Success: what the purchase gave, and the package after it.
    /// </summary>
    public class Response_Purchase_Success : ResponseHeader
    {
        public long sequence;
        public PackageProduct package;
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_Purchase_Cancel
    /// </summary>
    public class Request_Purchase_Cancel : ClientRequestHeader
    {
        public long sequence;
    }

    /// <summary>
    /// Response_Purchase_Cancel
    /// </summary>
    public class Response_Purchase_Cancel : ResponseHeader
    {
        public long sequence;
    }
}
