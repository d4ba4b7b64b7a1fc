using Soldalio.Framework.Plugins.Prime31;

namespace Soldalio.Framework.PurchasesSystem
{
    /// <summary>
    /// Purchase result from Google Play, with the store's own purchase record.
    /// </summary>
    public class AndroidPurchaseInfoEventArgs : PurchaseInfoEventArgs
    {
        public AndroidPurchaseInfoEventArgs(bool purchaseSuccessful, IPurchaseInfo purchaseInfo, string receipt, string purchaseToken, string error, GooglePurchase googlePurchase)
            : base(purchaseSuccessful, purchaseInfo, receipt, purchaseToken, error)
        {
            GooglePurchase = googlePurchase;
        }

        public GooglePurchase GooglePurchase { get; private set; }
    }
}
