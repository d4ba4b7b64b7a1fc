using System.Globalization;

namespace Soldalio.Framework.PurchasesSystem
{
    public static class PurchaseInfoExtensions
    {
        /// <summary>
        /// The price for display, e.g. "0.99 USD" (the number alone when no currency is known).
        /// </summary>
        public static string GetFormattedPrice(this IPurchaseInfo purchaseInfo)
        {
            string price = purchaseInfo.Price.ToString("0.00", CultureInfo.InvariantCulture);

            return string.IsNullOrEmpty(purchaseInfo.CurrencyCode) ? price : price + " " + purchaseInfo.CurrencyCode;
        }
    }
}
