// Stands in for the Prime31 in-app billing plug-in (Google Play). The store is not rebuilt: purchases answer unpaid unless a test approves them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soldalio.Framework.Plugins.Prime31
{
    public class IAPProduct
    {
        public string productId;
        public string price;
        public string currencyCode;
    }

    public class GooglePurchase
    {
        public string productId;
        public string orderId;
        public string purchaseToken;
    }

    /// <summary>
    /// The billing calls. As from the real store, answers arrive later: in the next frame.
    /// </summary>
    public static class IAP
    {
        private static readonly List<Action> _answers = new List<Action>();

        static IAP()
        {
            Engine.Ticked += DeliverAnswers;
        }

        /// <summary>Set only by a test's own call: purchases then succeed. Otherwise every purchase fails unpaid.</summary>
        public static bool ApprovePurchasesForTests;

        /// <summary>Store prices (in USD) by product id, filled by tests; the store has no catalogue, so products without a price are not answered.</summary>
        public static readonly Dictionary<string, string> ProductPrices = new Dictionary<string, string>();

        /// <summary>What the store was asked: restore requests and finalized product ids.</summary>
        public static int RestoreRequests;
        public static readonly List<string> FinalizedProductIds = new List<string>();

        // The key only identifies the app to the real store.
        public static void init(string androidPublicKey)
        {
        }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            var products = new List<IAPProduct>();

            foreach (var sku in androidSkus)
            {
                string price;
                if (ProductPrices.TryGetValue(sku, out price))
                    products.Add(new IAPProduct { productId = sku, price = price, currencyCode = "USD" });
            }

            _answers.Add(() => completionHandler(products));
        }

        public static void purchaseConsumableProduct(string productId, string developerPayload, Action<bool, string, GooglePurchase> completionHandler)
        {
            Purchase(productId, completionHandler);
        }

        public static void purchaseNonconsumableProduct(string productId, string developerPayload, Action<bool, string, GooglePurchase> completionHandler)
        {
            Purchase(productId, completionHandler);
        }

        public static void restoreCompletedTransactions(Action<string> completionHandler)
        {
            RestoreRequests++;
            _answers.Add(() => completionHandler(null));
        }

        public static void FinalizeTransaction(string productId)
        {
            FinalizedProductIds.Add(productId);
        }

        private static void Purchase(string productId, Action<bool, string, GooglePurchase> completionHandler)
        {
            if (!ApprovePurchasesForTests)
            {
                _answers.Add(() => completionHandler(false, "unpaid", null));
                return;
            }

            string id = Guid.NewGuid().ToString("N");
            var purchase = new GooglePurchase { productId = productId, orderId = "GPA." + id.Substring(0, 16), purchaseToken = id };
            _answers.Add(() => completionHandler(true, null, purchase));
        }

        private static void DeliverAnswers()
        {
            Action[] answers = _answers.ToArray();
            _answers.Clear();

            foreach (var answer in answers)
                answer();
        }
    }
}
