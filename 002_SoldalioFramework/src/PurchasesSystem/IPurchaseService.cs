using System;
using System.Collections.ObjectModel;

namespace Soldalio.Framework.PurchasesSystem
{
    /// <summary>
    /// Base interface for generic purchase infomation.
    /// </summary>
    public interface IPurchaseInfo
    {
        string ProductID { get; }
        PurchaseType Type { get; }
        string Icon { get; }
        string Name { get; }
        string Description { get; }
        string SaleText { get; }
        int AwardCount { get; }
        /// <summary>
        /// Price paired with CurrencyCode; a double is not exact for money sums.
        /// </summary>
        double Price { get; }
        string CurrencyCode { get; }
        string Payload { get; }
        string BonusText { get; }
    }

    /// <summary>
    /// Service which handles setting up purchases, initiating purchases, and responding
    /// to purchases.
    /// </summary>
    public interface IPurchaseService
    {
        event EventHandler PurchaseDetailReceived;
        /// <summary>
        /// Raised when a purchase completes; FinalizeTransaction must follow once the item is
        /// consumed.
        /// </summary>
        event EventHandler<PurchaseInfoEventArgs> PurchaseComplete;

        /// <summary>
        /// Gets a list of available purchases.
        /// </summary>
        ReadOnlyCollection<IPurchaseInfo> AvailablePurchases { get; }

        /// <summary>
        /// Callers can check this before starting another purchase.
        /// </summary>
        bool PurchaseInProgress { get; }

        /// <summary>
        /// Initiates the purchase of an item by the item's ID.
        /// </summary>
        /// <param name="id">The product ID of the item to be purchased.</param>
        /// <remarks>This method relies on the default ctor of IPurchaseInfo</remarks>
        void InitiatePurchase(string id);

        /// <summary>
        /// Initiates the purchase of an item by the purchase information of the item.
        /// </summary>
        /// <param name="purchaseInfo">The purchase information of the item to be purchased.</param>
        void InitiatePurchase(IPurchaseInfo purchaseInfo);

        /// <summary>
        /// Restores all purchases associated with the current account.
        /// </summary>
        void RestorePurchases();

        /// <summary>
        /// Finalizes a purchase (this completes the circuit of buying and must be called after an item is successfully consumed).
        /// </summary>
        /// <param name="purchaseInfo">The purchase to be fianlized.</param>
        void FinalizeTransaction(IPurchaseInfo purchaseInfo);

        /// <summary>
        /// Returns a PurchaseType; Unknown is the enum's default value.
        /// </summary>
        PurchaseType GetPurchaseType(string productId);
    }

    /// <summary>
    /// Unknown comes first, so it is the value of an unset PurchaseType.
    /// </summary>
    public enum PurchaseType{ Unknown, NonConsumable, Consumable, CurrencyPack }
}
