// Stand-in for Stan's Assets Ultimate Mobile billing (UM_InAppPurchaseManager and its products/results): connects, lists the game's products, answers unpaid.
using System;
using System.Collections.Generic;

public class UM_InAppPurchaseManager
{
    // Google Play BILLING_RESPONSE_RESULT_USER_CANCELED: the purchase flow ended without payment.
    internal const int UnpaidResponseCode = 1;

    // Products a test has marked paid. Only test code sets this, through reflection; nothing else writes it.
    private static readonly HashSet<string> paidForTests = new HashSet<string>();

    private static UM_InAppPurchaseManager client;
    private static readonly List<UM_InAppProduct> products = CreateProducts();

    // Every billing request, in order ("Connect", "Purchase premiumGallery3 -> failed 1", ...).
    internal static readonly List<string> Log = new List<string>();

    internal bool IsConnected { get; private set; }

    public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
    public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };
    public event Action<UM_BaseResult> OnRestoreFinished = delegate { };

    private UM_InAppPurchaseManager()
    {
    }

    public static UM_InAppPurchaseManager Client
    {
        get
        {
            if (client == null)
            {
                client = new UM_InAppPurchaseManager();
            }
            return client;
        }
    }

    public static List<UM_InAppProduct> InAppProducts
    {
        // A fixed list built in this class, where the plugin takes its products from its settings.
        get { return products; }
    }

    internal static void ResetState()
    {
        paidForTests.Clear();
        client = null;
        Log.Clear();
    }

    internal static bool IsPaid(string productId)
    {
        return productId != null && paidForTests.Contains(productId);
    }

    public void Connect()
    {
        ServiceStandIn.Record(Log, "Billing", "Connect");
        // Connecting always succeeds on the next frame; the plugin can report a failed connection.
        ServiceStandIn.NextFrame(() =>
        {
            IsConnected = true;
            OnServiceConnected(new UM_BillingConnectionResult(true));
        });
    }

    public void Purchase(string productId)
    {
        // No store dialog opens. An unknown id gives a null product, and anything not marked paid
        // by a test fails with UnpaidResponseCode, whereas the real flow lets the player pay.
        UM_InAppProduct product = products.Find(p => p.id == productId);
        bool paid = product != null && IsPaid(productId);
        ServiceStandIn.Record(Log, "Billing", "Purchase " + productId + (paid ? " -> paid (test)" : " -> failed " + UnpaidResponseCode));
        ServiceStandIn.NextFrame(() => OnPurchaseFinished(new UM_PurchaseResult(product, paid, paid ? 0 : UnpaidResponseCode)));
    }

    public bool IsProductPurchased(string productId)
    {
        return IsPaid(productId);
    }

    // The store holds no purchase for this player: the restore succeeds once connected and finds nothing.
    public void RestorePurchases()
    {
        ServiceStandIn.Record(Log, "Billing", "RestorePurchases");
        ServiceStandIn.NextFrame(() => OnRestoreFinished(new UM_BaseResult(IsConnected)));
    }

    private static List<UM_InAppProduct> CreateProducts()
    {
        List<UM_InAppProduct> list = new List<UM_InAppProduct>();
        list.Add(new UM_InAppProduct("purchaseAd", "Remove Ads", "360"));
        for (int i = 1; i <= 9; i++)
        {
            list.Add(new UM_InAppProduct("premiumGallery" + i, "Premium Gallery " + i, "240"));
        }
        return list;
    }
}

public class UM_InAppProduct
{
    internal UM_InAppProduct(string id, string displayName, string yen)
    {
        this.id = id;
        DisplayName = displayName;
        ActualPrice = yen;
        LocalizedPrice = "¥" + yen;
    }

    public string id { get; }
    public string DisplayName { get; }
    public string ActualPrice { get; }
    public string LocalizedPrice { get; }

    // Owned only when a test marked the product paid.
    public bool IsPurchased
    {
        get { return UM_InAppPurchaseManager.IsPaid(id); }
    }

    public override string ToString()
    {
        return "UM_InAppProduct(" + id + ")";
    }
}

public class UM_BaseResult
{
    private readonly bool _IsSucceeded;

    internal UM_BaseResult(bool succeeded)
    {
        _IsSucceeded = succeeded;
    }

    public bool IsSucceeded
    {
        get { return _IsSucceeded; }
    }
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;

    internal UM_BillingConnectionResult(bool isSuccess)
    {
        this.isSuccess = isSuccess;
    }
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public int ResponceCode;
    public UM_InAppProduct product;

    internal UM_PurchaseResult(UM_InAppProduct product, bool isSuccess, int responceCode)
    {
        this.product = product;
        this.isSuccess = isSuccess;
        ResponceCode = responceCode;
    }
}
