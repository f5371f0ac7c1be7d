// Stand-in for the store's in-app billing SDK. It knows each product's price (store_products.txt
// beside it) and answers every purchase unpaid. Only a test's own call to PayNextPurchase makes
// the next purchase go through, with a receipt the store makes up for it (and FailNextConsume,
// also a test's, makes its consume fail).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>What the store says of a purchase or a consume.</summary>
public class InAPPBillingResult
{
    public bool IsSuccess;
    public string Message;
    public string Receipt;
    public string Signature;
}

public static class InAppStore
{
    static Dictionary<string, string> prices;
    static bool payNext, failNextConsume;
    static readonly HashSet<string> owned = new HashSet<string>();

    /// <summary>The product's localized price, or null when the store does not sell it.</summary>
    public static string Price(string productId)
    {
        if (prices == null)
            prices = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store_products.txt"))
                .Select(l => l.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length == 2 && !p[0].StartsWith("#"))
                .ToDictionary(p => p[0], p => p[1].Trim());
        string price;
        return productId != null && prices.TryGetValue(productId, out price) ? price : null;
    }

    /// <summary>Test only: the next purchase is paid.</summary>
    public static void PayNextPurchase() { payNext = true; }

    /// <summary>Test only: the next consume fails.</summary>
    public static void FailNextConsume() { failNextConsume = true; }

    public static InAPPBillingResult Purchase(string productId)
    {
        bool paid = payNext && Price(productId) != null;
        payNext = false;
        if (paid) owned.Add(productId);
        return new InAPPBillingResult { IsSuccess = paid, Message = paid ? "paid" : "not paid" };
    }

    /// <summary>Consumes a paid product once, with its receipt.</summary>
    public static InAPPBillingResult Consume(string productId)
    {
        bool fail = failNextConsume;
        failNextConsume = false;
        if (fail || !owned.Remove(productId))
            return new InAPPBillingResult { IsSuccess = false, Message = "not owned" };
        string receipt = productId + ":" + Guid.NewGuid().ToString("N");
        return new InAPPBillingResult { IsSuccess = true, Message = "consumed", Receipt = receipt, Signature = receipt.GetHashCode().ToString("x") };
    }
}
