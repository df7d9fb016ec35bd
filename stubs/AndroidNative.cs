// Stand-in for the Android native plug-in: Google Play billing and the share intent. No store is
// here, so every purchase answers unpaid; only a test's own PurchasePaidForTest call succeeds.
// A consume succeeds for a product that is owned.
using System;
using System.Collections.Generic;

public class SA_Singleton<T> where T : new()
{
    static T s_Instance;
    public static T instance { get { return s_Instance == null ? (s_Instance = new T()) : s_Instance; } }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public bool isSuccess;
    public GooglePurchaseTemplate purchase;
}

public class AndroidInAppPurchaseManager
{
    public static Action<BillingResult> ActionProductPurchased;
    public static Action<BillingResult> ActionProductConsumed;

    readonly HashSet<string> m_Owned = new HashSet<string>();

    public void loadStore() { }

    public void purchase(string sku)
    {
        Console.WriteLine("purchase of " + sku + ": not paid");
        ActionProductPurchased?.Invoke(new BillingResult { isSuccess = false, purchase = new GooglePurchaseTemplate { SKU = sku } });
    }

    // For tests only: a purchase that the store accepts.
    public void PurchasePaidForTest(string sku)
    {
        m_Owned.Add(sku);
        ActionProductPurchased?.Invoke(new BillingResult { isSuccess = true, purchase = new GooglePurchaseTemplate { SKU = sku } });
    }

    public void consume(string sku)
    {
        bool owned = m_Owned.Remove(sku);
        ActionProductConsumed?.Invoke(new BillingResult { isSuccess = owned, purchase = new GooglePurchaseTemplate { SKU = sku } });
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntentWithSubject(string caption, string message, string subject, string packageNamePattern)
    {
        Console.WriteLine("share: " + subject + " | " + message);
    }
}
