using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.Extensions;
using Soldalio.Framework.ServicesSystem;
using Soldalio.Framework.Utilities;

using UnityEngine;


namespace Soldalio.Framework.PurchasesSystem
{
    /// <summary>
    /// A common base class for IPurchaseService implementations
    /// </summary>
    internal abstract class PurchaseService : BaseDefinitionsService<PurchaseInfo>, IPurchaseService
    {
        #region Local Fields
        /// <summary>
        /// Backing delegates for the explicit event accessors below.
        /// </summary>
        private EventHandler _purchaseDetailReceived;
        private EventHandler<PurchaseInfoEventArgs> _purchaseComplete;

        /// <summary>
        /// Maps product ID to definition. It is null until definitions load with at least one
        /// entry, so every lookup checks for null first.
        /// </summary>
        protected Dictionary<string, PurchaseInfo> _productPurchaseMap;
        #endregion

        #region Local Constants
        /// <summary>
        /// Singleton instance of an 'Unknown' result condition to return when we don't have any info
        /// </summary>
        protected static readonly PurchaseInfo UnknownPurchaseInfo = new PurchaseInfo("Unknown", PurchaseType.Unknown, 0);
        #endregion

        #region Derived IPurchaseService Implementation
        /// <summary>
        /// Perform on get available purchase detail.
        /// </summary>
        protected abstract void OnGetAvailablePurchaseDetail();
            
        /// <summary>
        /// Perform on perform purchase.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param> 
        protected abstract void OnInitiatePurchase(IPurchaseInfo purchaseInfo);

        /// <summary>
        /// Perform on restore purchases.
        /// </summary>
        protected abstract void OnRestorePurchases();

        /// <summary>
        /// Perform on finalize transaction.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param>
        protected abstract void OnFinalizeTransaction(IPurchaseInfo purchaseInfo);
        #endregion

        #region IPurchaseService Implementation

        /// <summary>
        /// Occurs when purchase detail received.
        /// </summary>
        public event EventHandler PurchaseDetailReceived
        {
            add { _purchaseDetailReceived += value; }
            remove { _purchaseDetailReceived -= value; }
        }

        /// <summary>
        /// Occurs when purchase complete.
        /// </summary>
        public event EventHandler<PurchaseInfoEventArgs> PurchaseComplete
        {
            add { _purchaseComplete += value; }
            remove { _purchaseComplete -= value; }
        }

        /// <summary>
        /// Gets the available purchases.
        /// </summary>
        /// <value>
        /// The available purchases.
        /// </value>
        public ReadOnlyCollection<IPurchaseInfo> AvailablePurchases { get; private set; }

        /// <summary>
        /// Set if a purchase activity is in-progress or not
        /// </summary>
        /// <value>The purchase in progress.</value>
        public bool PurchaseInProgress { get; protected set; }

        /// <summary>
        /// Perform on initialize.
        /// </summary>
	    protected override void OnInitialize()
        {
            // An empty path leaves the map null, so every purchase by ID then fails as an invalid
            // ID.
            string purchaseDefinitionsFilePath = ConfigurationManager.GetManager().Settings.PurchaseDefinitionsPath;

            if (!string.IsNullOrEmpty(purchaseDefinitionsFilePath))
                LoadDefinitionsMap(purchaseDefinitionsFilePath, ConfigurationManager.GetManager().Settings.PurchaseDefinitionsDirectDownload);
            else
                LogError("No purchase definition path configured! Purchase data will be unavailable!");
        }

        /// <summary>
        /// Perform on purchase detail received.
        /// </summary>
        protected override void OnDefinitionsLoaded()
        {
            // The base hook runs before the product map is built.
            base.OnDefinitionsLoaded();

            // With no definitions, the map and AvailablePurchases are not rebuilt, yet product
            // detail is still requested below.
            if ((Definitions != null) && (Definitions.Count > 0))
            {
                var purchaseList = new List<IPurchaseInfo>();
                // Rebuilt on each load, so products removed from the definitions drop out of the
                // map.
                _productPurchaseMap = new Dictionary<string, PurchaseInfo>();

                foreach (var purchaseInfo in Definitions)
                {
                    if (purchaseInfo == null)
                        continue;

                    purchaseList.Add(purchaseInfo);

                    // Example: two entries with the same ID leave the second one in the map, but
                    // AvailablePurchases lists both, because the list is filled before this check.
                    if (_productPurchaseMap.ContainsKey(purchaseInfo.ProductID))
                        LogError("Duplicate product ID encountered during purchase defintions load; last entry taken! ID: {0}", purchaseInfo.ProductID);

                    _productPurchaseMap[purchaseInfo.ProductID] = purchaseInfo;
                }

                AvailablePurchases = new ReadOnlyCollection<IPurchaseInfo>(purchaseList);
            }

            // Store errors are logged here so that a failed price request never breaks definitions
            // loading.
            try
            {
                OnGetAvailablePurchaseDetail();
            }catch(Exception e)
            {
                LogError("Post purchase data product detail load failed. Exception: {0}", e);
            }
        }

        /// <summary>
        /// Initiate a purchase event based on an IAP ID
        /// </summary>
        /// <param name='productId'>
        /// Product identifier.
        /// </param>
        public void InitiatePurchase(string productId)
        {
            try
            {
                // Offline, the request is dropped with no failure event and no log.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    PurchaseInfo purchaseInfo = null;

                    // An empty or unknown ID raises a failed completion with a null info, because
                    // TryGetValue leaves it null.
                    if (!string.IsNullOrEmpty(productId) && (_productPurchaseMap != null) && 
                        _productPurchaseMap.TryGetValue(productId, out purchaseInfo))
                    {
                        InitiatePurchase(purchaseInfo);
                    }
                    else
                        OnPurchaseFailed(purchaseInfo, string.Format("Invalid in-app purchase ID. ID: {0}", productId));
                }
            }
            catch (Exception e)
            {
                LogError("String based purchase initiation failed. ID: {0}; Exception: {1}", productId, e);
            }
        }
        
        /// <summary>
        /// Initiates a purchase event based on purchase info.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// The purchase info.
        /// </param>
        public void InitiatePurchase(IPurchaseInfo purchaseInfo)
        {
            try
            {
                // Free-purchase mode skips the network check and the store, and reports success
                // with fixed receipt and token text.
                if (!ConfigurationManager.GetManager().Settings.MakePurchasesFree)
                {
                    // Offline, nothing happens: no store call, no event and no log.
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        // If the store call throws, the flag below is never set and the catch
                        // clears it.
                        OnInitiatePurchase(purchaseInfo);
                        PurchaseInProgress = true;
                        LogDebug("Purchase requested... ID: {0}", purchaseInfo.ProductID);
                    }
                    
                }
                else
                    OnPurchaseSucceeded(purchaseInfo, "MakeItFreeNumber1", "MakeItFreeNumber1");
            }
            catch(Exception e)
            {
                // Null-safe, because a null info can reach this point.
                LogError("Info based purchase initiation failed. ID: {0}; Exception: {1}", (purchaseInfo == null) ? "(null)" : purchaseInfo.ProductID, e);
                PurchaseInProgress = false;
            }
        }

        /// <summary>
        /// Restores the purchases.
        /// </summary>
        public void RestorePurchases()
        {
            try
            {
                // Exceptions from the derived restore are only logged; no completion event is
                // raised.
                OnRestorePurchases();
                LogDebug("Purchase restoration requested...");
            }
            catch(Exception e)
            {
                LogError("Purchase restoration failed. Exception: {0}", e);
            }
        }

        /// <summary>
        /// Performs a processing transaction event.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param>
        public void FinalizeTransaction(IPurchaseInfo purchaseInfo)
        {
            try
            {
                // Exceptions from the derived finalise are only logged; no completion event is
                // raised.
                OnFinalizeTransaction(purchaseInfo);
                LogDebug("Transaction Finalization requested...");
            }
            catch(Exception e)
            {
                LogError("Transaction Finalization failed. Exception: {0}", e);
            }
        }

        /// <summary>
        /// Gets the type of the purchase.
        /// </summary>
        /// <returns>
        /// The purchase type.
        /// </returns>
        /// <param name='productId'>
        /// Product identifier.
        /// </param>
        public PurchaseType GetPurchaseType(string productId)
        {
            // Unknown is returned for an empty ID, an unloaded map, an unmapped ID or a null
            // entry.
            var purchaseType = PurchaseType.Unknown;
            PurchaseInfo purchaseInfo = null;

            if (!string.IsNullOrEmpty(productId) && (_productPurchaseMap != null) && _productPurchaseMap.TryGetValue(productId, out purchaseInfo) && (purchaseInfo!=null))
            {
                purchaseType = purchaseInfo.Type;
            }

            return purchaseType;
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Called when purchase detail received.
        /// </summary>
        protected virtual void OnPurchaseDetailReceived()
        {
            _purchaseDetailReceived.Raise(this);
        }

        /// <summary>
        /// Raises the purchase succeeded event.
        /// </summary>
        /// <param name='purchaseInfo'>
        /// Purchase info.
        /// </param>
        /// <param name='receipt'>
        /// Receipt.
        /// </param>
        protected virtual void OnPurchaseSucceeded(IPurchaseInfo purchaseInfo, string receipt, string purchaseToken)
        {
            OnPurchaseComplete(new PurchaseInfoEventArgs(true, purchaseInfo, receipt, purchaseToken, string.Empty));
        }

        /// <summary>
        /// Raises the purchase failed event.
        /// </summary>
        /// <param name='error'>
        /// Error.
        /// </param>
        protected virtual void OnPurchaseFailed(string error)
        {
            // All failures without a known product share one static instance, so any change to it
            // shows in every later failure.
            OnPurchaseFailed(UnknownPurchaseInfo, error);
        }

        /// <summary>
        /// Raises the purchase failed event.
        /// </summary>
        /// <param name='error'>
        /// Error.
        /// </param>
        protected virtual void OnPurchaseFailed(IPurchaseInfo purchaseInfo, string error)
        {
            // Listeners are notified before the error is logged.
            OnPurchaseComplete(new PurchaseInfoEventArgs(false, purchaseInfo, string.Empty, string.Empty, error));
            LogError("Purchase Failed! ID: {0}; Error: {1}", (purchaseInfo == null) ? "(null)" : purchaseInfo.ProductID, error);
        }

        /// <summary>
        /// Raises the purchase complete event.
        /// </summary>
        /// <param name='purchaseInfoEventArgs'>
        /// Purchase info arguments.
        /// </param>
        protected virtual void OnPurchaseComplete(PurchaseInfoEventArgs purchaseInfoEventArgs)
        {
            // The flag is cleared before listeners run, so a handler can start another purchase.
            PurchaseInProgress = false;
            _purchaseComplete.Raise(this, purchaseInfoEventArgs);
        }
        #endregion
    }
}
