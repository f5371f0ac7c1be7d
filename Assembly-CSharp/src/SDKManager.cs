using UnityEngine;
using DLL_DataTables.Shops;

/// <summary>
/// The store's side of the client: product prices, purchases and their consumption, through the
/// store's billing SDK.
/// </summary>
public class SDKManager : MonoBehaviour
{
    public static SDKManager Instance;

    /// <summary>Whether the store gave its products' information.</summary>
    public static bool SuccessShopInfo;

    void Awake()
    {
        Instance = this;
        SuccessShopInfo = InAppStore.Price(ProductId(ConfigData.theShop_StableProductsDataTable.iapcode_list.Count > 0 ? ConfigData.theShop_StableProductsDataTable.iapcode_list[0] : null)) != null;
    }

    static string ProductId(StableIAPCode _code)
    {
        if (_code == null)
            return null;
        return Application.platform == RuntimePlatform.IPhonePlayer ? _code.ProductId_ios : _code.ProductId_google;
    }

    public string GetLocalizedPrice(StableIAPCode _code)
    {
        return this.GetLocalizedPrice(ProductId(_code));
    }

    public string GetLocalizedPrice(string _productId)
    {
        return InAppStore.Price(_productId) ?? string.Empty;
    }

    /// <summary>
    /// Buys the product from the store; once paid, _paid goes on with the purchase. Unpaid, the
    /// loading page closes and nothing goes on.
    /// </summary>
    public static void purchase(string _productId, DeleGenericNoParam _paid)
    {
        InAPPBillingResult result = InAppStore.Purchase(_productId);
        Util.Log("purchase " + _productId + ": " + result.Message);
        if (result.IsSuccess)
            _paid();
        else
            PageManager.Instance.ClosePage("Loading_AD");
    }

    public static void consume(string _productId, DeleGenericOneParam<InAPPBillingResult> _done)
    {
        _done(InAppStore.Consume(_productId));
    }
}
