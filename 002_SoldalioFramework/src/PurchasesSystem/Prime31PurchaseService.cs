/*
 * Shared Prime31 plugin logic for purchase services. After the base class loads purchase
 * definitions, it starts the IAP plugin, asks the store for data on every defined product and
 * copies the store's price and currency code back onto the matching definitions. Because the
 * product map holds the same PurchaseInfo objects as Definitions and AvailablePurchases, those
 * updates show through all three. Restore and finalize calls pass straight to the plugin.
 */
using System.Collections.Generic;
using System.Globalization;
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.Plugins.Prime31;
using Soldalio.Framework.Utilities;
using UnityEngine;


namespace Soldalio.Framework.PurchasesSystem
{
    /// <summary>
    /// A common base class for Prime31 based IPurchaseService implementations
    /// </summary>
    internal abstract class Prime31PurchaseService : PurchaseService
    {
        #region PurchaseService Implementation

        /// <summary>
        /// Perform on get available purchase detail.
        /// </summary>
        protected override void OnGetAvailablePurchaseDetail()
        {
            // Called from PurchaseService.OnDefinitionsLoaded, which catches and logs anything
            // thrown here, so the plugin is started after definitions load.
            ConfigurationSettings settings = ConfigurationManager.GetManager().Settings;

            if (settings != null)
            {
                IAP.init(settings.GooglePlayAPIKey);
                var consumableProductIds = new List<string>();

                // Every non-null definition contributes its product ID whatever its purchase type,
                // and the same ID list is passed for both of the request's ID arguments.
                foreach (var purchase in Definitions)
                {
                    if (purchase == null)
                        continue;

                    consumableProductIds.Add(purchase.ProductID);
                }

                IAP.requestProductData(consumableProductIds.ToArray(), consumableProductIds.ToArray(),
                    delegate(List<IAPProduct> products)
                    {
                        OnPrime31StoreItemsRefreshed(products);
                    }
                );
            }
            else
                LogError("Failed to initialize IAP because the configuration settings were unavailable.");
        }

        /// <summary>
        /// Perform on purchase items refresh.
        /// </summary>
        /// <param name='items'>
        /// The collection of refreshed purchase info items.
        /// </param>
        protected virtual void OnPrime31StoreItemsRefreshed(List<IAPProduct> items)
        {
            // The map comes from OnDefinitionsLoaded; if it is missing or empty, the store data is
            // dropped without a log.
            if ((_productPurchaseMap != null) && (_productPurchaseMap.Count > 0))
            {
                PurchaseInfo purchaseInfo = null;

                if ((items != null) && (items.Count > 0))
                {
                    foreach (var product in items)
                    {
                        if (product == null)
                            continue;

                        double productPrice;

                        // The store's price is a plain number, so it is parsed with the invariant
                        // culture. A price string with a currency symbol, such as "$0.99", fails,
                        // and the definition keeps its earlier price.
                        if (double.TryParse(product.price, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out productPrice))
                        {
                            if (!_productPurchaseMap.TryGetValue(product.productId, out purchaseInfo))
                            {
                                purchaseInfo = new PurchaseInfo(
                                    product.productId,
                                    PurchaseType.Unknown,
                                    productPrice,
                                    product.currencyCode);
                                purchaseInfo.Payload = product.productId;
                            }
                            else
                            {
                                // A known product is updated in place; for example "1,299.00"
                                // parses to 1299 under AllowThousands. Its Payload becomes its
                                // product ID, which AndroidPurchaseService sends with the
                                // purchase.
                                purchaseInfo.Price = productPrice;
                                purchaseInfo.CurrencyCode = product.currencyCode;
                                purchaseInfo.Payload = product.productId;
                            }
                        }
                        else
                            LogError("Failed to parse Price from the returned IAP item: {0};", product.productId);

                        // Logged for every non-null product, whether or not its price parsed.
                        LogDebug("Purchase item data received. Product ID: {0}; Price: {1}", product.productId, product.price);
                    }
                }
                else
                    LogError("Prime31PurchaseServices - The collection of IAP Products is invalid!");
            }
        }

        /// <summary>
        /// Perform on restore purchases.
        /// </summary>
        protected override void OnRestorePurchases()
        {
            // The callback only reports failures; a null or empty error string logs nothing.
            IAP.restoreCompletedTransactions(
                (string error) =>
                {
                    if (!string.IsNullOrEmpty(error))
                        LogError("Product Restore Failed.  Error:  {0};", error);
                });
        }

        /// <summary>
        /// Perform on finalize transaction.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param>
        protected override void OnFinalizeTransaction(IPurchaseInfo purchaseInfo)
        {
            // Finalization is keyed by product ID alone; a null purchaseInfo throws here, and the
            // base FinalizeTransaction logs it.
            IAP.FinalizeTransaction(purchaseInfo.ProductID);
        }

        #endregion
    }
}
