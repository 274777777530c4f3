// Stand-in for Prime31's Google in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo; global namespace as the parts call them). There is no store behind it: a
// purchase always fails (nothing is paid), the catalogue is empty, and the inventory holds only
// the purchases that a test put there itself through GoogleIAB.addOwnedPurchaseForTest. The
// manager's events fire during the call that answers them.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase
{
    public string packageName { get; set; }
    public string orderId { get; set; }
    public string productId { get; set; }
    public string developerPayload { get; set; }
    public string type { get; set; }
    public long purchaseTime { get; set; }
    public string purchaseToken { get; set; }
    public string signature { get; set; }
    public string originalJson { get; set; }

    public override string ToString()
    {
        return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, purchaseToken: {2}", productId, orderId, purchaseToken);
    }
}

public class GoogleSkuInfo
{
    public string title { get; set; }
    public string price { get; set; }
    public string formattedPrice { get; set; }
    public string currency { get; set; }
    public string type { get; set; }
    public string description { get; set; }
    public string productId { get; set; }

    public override string ToString()
    {
        return string.Format("<GoogleSkuInfo> productId: {0}, title: {1}, price: {2}", productId, title, formattedPrice);
    }
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void OnBillingSupported() { var e = billingSupportedEvent; if (e != null) e(); }
    internal static void OnBillingNotSupported(string error) { var e = billingNotSupportedEvent; if (e != null) e(error); }
    internal static void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { var e = queryInventorySucceededEvent; if (e != null) e(purchases, skus); }
    internal static void OnQueryInventoryFailed(string error) { var e = queryInventoryFailedEvent; if (e != null) e(error); }
    internal static void OnPurchaseFailed(string error) { var e = purchaseFailedEvent; if (e != null) e(error); }
    internal static void OnConsumePurchaseSucceeded(GooglePurchase purchase) { var e = consumePurchaseSucceededEvent; if (e != null) e(purchase); }
    internal static void OnConsumePurchaseFailed(string error) { var e = consumePurchaseFailedEvent; if (e != null) e(error); }
}

public static class GoogleIAB
{
    private static readonly object sLock = new object();
    private static readonly List<GooglePurchase> sOwned = new List<GooglePurchase>();
    private static string sPublicKey;

    internal static bool LoggingEnabled { get; private set; }

    public static void enableLogging(bool shouldEnable)
    {
        LoggingEnabled = shouldEnable;
    }

    /// <summary>
    /// Billing is supported once a public key is given; without one it is not.
    /// </summary>
    public static void init(string publicKey)
    {
        sPublicKey = publicKey;
        if (string.IsNullOrEmpty(publicKey))
            GoogleIABManager.OnBillingNotSupported("No public key given");
        else
            GoogleIABManager.OnBillingSupported();
    }

    public static void queryInventory(string[] skus)
    {
        if (string.IsNullOrEmpty(sPublicKey))
        {
            GoogleIABManager.OnQueryInventoryFailed("Billing is not initialised");
            return;
        }
        List<GooglePurchase> owned;
        lock (sLock)
        {
            owned = sOwned.Where(p => skus == null || skus.Contains(p.productId)).ToList();
        }
        // No store catalogue is behind this stand-in, so no product details come back.
        GoogleIABManager.OnQueryInventorySucceeded(owned, new List<GoogleSkuInfo>());
    }

    /// <summary>
    /// Nothing can be paid here: the purchase fails.
    /// </summary>
    public static void purchaseProduct(string sku)
    {
        purchaseProduct(sku, string.Empty);
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        GoogleIABManager.OnPurchaseFailed(string.Format("Purchase of {0} failed: no billing service is available", sku));
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase;
        lock (sLock)
        {
            purchase = sOwned.FirstOrDefault(p => p.productId == sku);
            if (purchase != null) sOwned.Remove(purchase);
        }
        if (purchase != null)
            GoogleIABManager.OnConsumePurchaseSucceeded(purchase);
        else
            GoogleIABManager.OnConsumePurchaseFailed(string.Format("{0} is not owned", sku));
    }

    /// <summary>
    /// For tests only: puts a purchase into the inventory, as if it had been bought.
    /// </summary>
    public static void addOwnedPurchaseForTest(GooglePurchase purchase)
    {
        if (purchase == null) throw new ArgumentNullException("purchase");
        lock (sLock) sOwned.Add(purchase);
    }
}
