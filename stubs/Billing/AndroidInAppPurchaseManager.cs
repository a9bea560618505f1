// Stand-in for the Android Native plugin's AndroidInAppPurchaseManager (Google Play billing not available here).
using System;

/// <summary>An unpaid store: setup succeeds, purchases fail, only owned items consume.</summary>
public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public AndroidInventory Inventory = new AndroidInventory();

    public void AddProduct(string sku)
    {
    }

    public void LoadStore(string key)
    {
        if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(true, null));
    }

    public void retrieveProducDetails()
    {
        if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(true, null));
    }

    public void Purchase(string sku)
    {
        if (ActionProductPurchased != null) ActionProductPurchased(new BillingResult(false, new GooglePurchaseTemplate { SKU = sku }));
    }

    public void Consume(string sku)
    {
        bool owned = AndroidInventory.Owned.Remove(sku);
        BillingResult r = new BillingResult(owned, owned ? new GooglePurchaseTemplate { SKU = sku } : null);
        if (ActionProductConsumed != null) ActionProductConsumed(r);
    }
}
