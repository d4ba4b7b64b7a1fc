using System;
using System.Linq;

namespace Soldalio.Framework.PurchasesSystem
{
    /// <summary>
    /// An Editor-based IPurchaseService implementation
    /// </summary>
    internal sealed class EditorPurchaseService : PurchaseService
    {
        #region PurchaseService Implementation

        /// <summary>
        /// Perform on get available purchase detail.
        /// </summary>
        protected override void OnGetAvailablePurchaseDetail()
        {
            string[] productIds = Definitions.Select(purchaseEntry => purchaseEntry.ProductID).ToArray();

            // Only logs the configured IDs. No prices are fetched, so definitions keep the prices
            // they were loaded with.
            if ((productIds != null) && (productIds.Length > 0))
                LogInfo("Loading available purchase detail... Not really though; this is the Editor after all. :) Products: {0}", string.Join(", ", productIds));
            else
                LogInfo("Loading available purchase detail... but no products are configured... Umm...");
        }

        /// <summary>
        /// Perform on perform purchase.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param> 
        protected override void OnInitiatePurchase(IPurchaseInfo purchaseInfo)
        {
            LogInfo("Purchase made... ID: {0}; Description: {1}; Type: {2}; AwardCount: {3}; Price: {4}",
                purchaseInfo.ProductID,
                purchaseInfo.Description,
                purchaseInfo.Type,
                purchaseInfo.AwardCount,
                purchaseInfo.Price);

            // Every editor purchase succeeds at once with fixed receipt and token text.
            // PurchaseComplete is raised before this call returns.
            OnPurchaseSucceeded(purchaseInfo, "EditorPurchase", "EditorPurchase");
        }

        /// <summary>
        /// Perform on restore purchases.
        /// </summary>
        protected override void OnRestorePurchases()
        {
            // Only logs; nothing is restored and no event is raised.
            LogInfo("Restoring purchases... Not really though; this is the Editor after all. :)");
        }

        /// <summary>
        /// Perform on finalize transaction.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param>
        protected override void OnFinalizeTransaction(IPurchaseInfo purchaseInfo)
        {
            // Only logs; nothing is sent to a store.
            LogInfo("Finalizing transaction... Not really though; this is the Editor after all. :)");
        }
        #endregion
    }
}
