using Soldalio.Framework.PurchasesSystem;

/// <summary>
/// Store helpers: what an offer awards, and how a stamina refill is paid.
/// </summary>
public static class PremiumStore
{
    public enum PurchaseType
    {
        Gems = 0,
        Gold = 1,
        ReviveTokens = 2
    }

    public enum StaminaPurchaseType
    {
        Gems = 0,
        Advertisement = 1
    }

    /// <summary>
    /// Read off the product id: a gold or revive-token product names its award, every other one
    /// sells gems.
    /// </summary>
    public static PurchaseType GetPurchaseType(IPurchaseInfo purchaseInfo)
    {
        string productId = (purchaseInfo.ProductID ?? string.Empty).ToLowerInvariant();
        if (productId.Contains("gold")) return PurchaseType.Gold;
        if (productId.Contains("revive")) return PurchaseType.ReviveTokens;
        return PurchaseType.Gems;
    }
}
