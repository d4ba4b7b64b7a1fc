/*
 * Starts Google Play purchases through the Prime31 IAP plugin and turns the plugin's completion
 * callback into the base service's PurchaseComplete event. OnInitiatePurchase picks the plugin
 * call from the purchase type, and each call routes its result into OnPrime31StorePurchase. That
 * method checks the returned transaction field by field and matches it against the product map
 * loaded by the base class. Each failed check reports a failure and stops, and only a transaction
 * passing every check reports success.
 */
using System;
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.Extensions;
using Soldalio.Framework.Plugins.Prime31;
using UnityEngine;

namespace Soldalio.Framework.PurchasesSystem
{
    /// <summary>
    /// An Android-based IPurchaseService implementation
    /// </summary>
    internal sealed class AndroidPurchaseService : Prime31PurchaseService
    {
        /// <summary>
        /// Perform on initate.
        /// </summary>
        protected override void OnInitiatePurchase(IPurchaseInfo purchaseInfo)
        {
            // The exception is caught by the base InitiatePurchase, which logs it and clears
            // PurchaseInProgress.
            if (purchaseInfo == null)
                throw new ArgumentNullException("purchaseInfo");

            // When test purchases are enabled, the requested product is ignored and the fixed test
            // product is bought as a non-consumable instead.
            if (ConfigurationManager.GetManager().Settings.UseGooglePlayTestPurchases)
                IAP.purchaseNonconsumableProduct(
                    "android.test.purchased",
                    "nonconsumable",
                    delegate(bool didSucceed, string error, GooglePurchase googlepurchase)
                    {
                        OnPrime31StorePurchase(didSucceed, error, googlepurchase);
                    });
            else if ((purchaseInfo.Type == PurchaseType.Consumable) || (purchaseInfo.Type == PurchaseType.CurrencyPack))
                IAP.purchaseConsumableProduct(purchaseInfo.ProductID, purchaseInfo.Payload,
                    delegate(bool didSucceed, string error, GooglePurchase googlepurchase)
                    {
                        // Consumables and currency packs share this call, passing the definition's
                        // product ID and Payload.
                        OnPrime31StorePurchase(didSucceed, error, googlepurchase);
                    });
            else if (purchaseInfo.Type == PurchaseType.NonConsumable)
                IAP.purchaseNonconsumableProduct(purchaseInfo.ProductID, purchaseInfo.Payload,
                    delegate(bool didSucceed, string error, GooglePurchase googlepurchase)
                    {
                        OnPrime31StorePurchase(didSucceed, error, googlepurchase);
                    });
            else
                LogError("Purchase Type not specified for: {0};", purchaseInfo.ProductID);
        }

        private void OnPrime31StorePurchase(bool didSucceed, string error, GooglePurchase googlePurchase)
        {
            PurchaseInfo purchaseInfo = null;

            if (!didSucceed)
            {
                // This overload reports the failure against the shared UnknownPurchaseInfo; the
                // failure path also clears PurchaseInProgress and logs the error.
                OnPurchaseFailed("Purchase Failed with Error: " + error);
                return;
            }

            if (googlePurchase == null)
            {
                OnPurchaseFailed("No Google Purchase Transaction recieved!");
                return;
            }

            if (string.IsNullOrEmpty(googlePurchase.productId))
            {
                OnPurchaseFailed("No purchase identifier returned on purchase completion!");
                return;
            }

            if (string.IsNullOrEmpty(googlePurchase.orderId))
            {
                OnPurchaseFailed(purchaseInfo, "No receipt returned with purchase!");
                return;
            }

            if (string.IsNullOrEmpty(googlePurchase.purchaseToken))
            {
                OnPurchaseFailed(purchaseInfo, "No purchase token returned with purchase!");
                return;
            }

            // The map is built when definitions load; before that, or with no definitions, no
            // transaction can be matched.
            if ((_productPurchaseMap == null) || (_productPurchaseMap.Count == 0))
            {
                OnPurchaseFailed("Product purchase map not loaded!");
                return;
            }

            // A product ID missing from the map still gets a new Unknown-typed PurchaseInfo, so
            // listeners can see which product was bought.
            if (!_productPurchaseMap.TryGetValue(googlePurchase.productId, out purchaseInfo) || (purchaseInfo == null))
            {
                OnPurchaseFailed(
                    new PurchaseInfo(googlePurchase.productId, PurchaseType.Unknown, 0),
                    "Purchase information not found for purchase. ID: " + googlePurchase.productId);
                return;
            }

            if (purchaseInfo == null)
            {
                OnPurchaseFailed("No valid purchaseInfo provided for purchase!");
                return;
            }
            // Success carries the order ID as the receipt, the purchase token, an empty error and
            // the raw Google purchase; OnPurchaseComplete clears PurchaseInProgress before raising
            // the event.
            OnPurchaseComplete(new AndroidPurchaseInfoEventArgs(
                true,
                purchaseInfo, 
                googlePurchase.orderId, 
                googlePurchase.purchaseToken, 
                string.Empty,
                googlePurchase));
        }
    }
}
