using System;

namespace Soldalio.Framework.PurchasesSystem
{
	/// <summary>
	/// Purchase info event arguments
	/// </summary>
	public class PurchaseInfoEventArgs : EventArgs
	{
	    /// <summary>
		///  Initializes a new instance of the PurchaseInfoEventArgs class.
		/// </summary>
		/// <param name="purchaseSuccessful">If set to <c>true</c> purchase was successful.</param>
		/// <param name="purchaseInfo">Purchase info.</param>
		/// <param name="receipt">Receipt.</param>
        /// <param name="purchaseToken">Purchase token.  This value is used in Android validation </param>
        /// <param name="error">Error.</param>
        public PurchaseInfoEventArgs(bool purchaseSuccessful, IPurchaseInfo purchaseInfo, string receipt, string purchaseToken, string error)
		{
			// Failure args carry an empty receipt and token, while success args carry an empty
			// error.
			PurchaseSuccessful = purchaseSuccessful;
			PurchaseInfo = purchaseInfo;
			// Editor and free-purchase paths pass fixed text here rather than a store receipt.
			Receipt = receipt;
            PurchaseToken = purchaseToken;
			Error = error;
		}

		/// <summary>
		/// Gets a value indicating whether Purchase is Successful.
		/// </summary>
		/// <value>
		/// <c>true</c> if purchase is successful; otherwise, <c>false</c>.
		/// </value>
		public bool PurchaseSuccessful { get; private set; }

		/// <summary>
		/// Gets the purchase info.
		/// </summary>
		/// <value>
		/// The purchase info.
		/// </value>
		public IPurchaseInfo PurchaseInfo { get; private set; }

		/// <summary>
		/// Gets the receipt.
		/// </summary>
		/// <value>
		/// The receipt.
		/// </value>
		public string Receipt { get; private set; }

		/// <summary>
		/// Gets the purchase token.
		/// </summary>
		/// <value>
		/// The token value returned from Google Play on Purchase completion.
		/// </value>
        public string PurchaseToken { get; private set; }

		/// <summary>
		/// Gets the error.
		/// </summary>
		/// <value>
		/// The error.
		/// </value>
		public string Error { get; private set; }
	}
}
