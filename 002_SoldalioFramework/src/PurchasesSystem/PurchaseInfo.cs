using System;
using Soldalio.Framework.DefinitionsSystem;
using Soldalio.Framework.Json;

namespace Soldalio.Framework.PurchasesSystem
{
	/// <summary>
	/// Purchase info entity
	/// </summary>
	[Serializable]
	internal class PurchaseInfo : Definition, IPurchaseInfo
	{
	    #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the PurchaseInfo class.
        /// </summary>
        [JsonConstructorAttribute]
	    internal PurchaseInfo()
	    {
	    }

        /// <summary>
        /// Initializes a new instance of the PurchaseInfo class.
        /// </summary>
        /// <param name="productId">Product id.</param>
        /// <param name="type">Type.</param>
        /// <param name="price">Price.</param>
        /// <param name="currencyCode">Currency Code</param>
        public PurchaseInfo(string productId, PurchaseType type, double price, string currencyCode)
        {
            // Name, Description, Icon, SaleText, AwardCount and BonusText stay unset in this
            // overload.
            ProductID = productId;
            Type = type;
            Price = price;
            CurrencyCode = currencyCode;
        }

        /// <summary>
        /// Leaves CurrencyCode empty. Used for placeholder infos such as the Unknown failure
        /// result.
        /// </summary>
        public PurchaseInfo(string productId, PurchaseType type, double price)
            : this(productId, type, price, string.Empty) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseInfo"/> class.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        /// <param name="type">Type.</param>
        /// <param name="name">Name.</param>
        /// <param name="description">Description.</param>
        /// <param name="awardCount">Award count.</param>
        /// <param name="saleText">Sale text.</param>
        public PurchaseInfo(string productId, PurchaseType type, string name, 
            string description, int awardCount, string saleText) :this(productId, type, 0, string.Empty)
        {
            // Price starts at 0 and the currency is empty until store product data updates them.
            Name = name;
            Description = description;
            AwardCount= awardCount;
            SaleText = saleText;
        }
        #endregion

        #region IPurchaseInfo Implementation

        /// <summary>
        /// Gets the purchase ID value.
        /// </summary>
        /// <value>
        /// The product I.
        /// </value>
        public string ProductID
        {
            // Key of the product map. If definitions repeat an ID, the map keeps the last entry.
            get;
            set;
        }

        /// <summary>
        /// Gets the purchase type value.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public PurchaseType Type
        {
            // On Android this selects the consumable or non-consumable store call. Unknown is used
            // for products missing from the map.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the sale text.
        /// </summary>
        /// <value>
        /// The sale text.
        /// </value>
        public string SaleText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the award count.
        /// </summary>
        /// <value>
        /// The award count.
        /// </value>
        public int AwardCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public double Price
        {
            // Parsed from the store's price string. It keeps the loaded value, or 0, until a store
            // refresh parses successfully.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        /// <value>
        /// The payload.
        /// </value>
        public string Payload
        {
            // Set to the product ID on store refresh and then sent with the store purchase
            // request.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bonus text.
        /// </summary>
        /// <value>
        /// The bonus text.
        /// </value>
        public string BonusText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the currency code.
        /// </summary>
        /// <value>
        /// The currency code.
        /// </value>
        public string CurrencyCode
        {
            // Taken from store product data. It is empty when the info was built without one.
            get;
            set;
        }
        #endregion
   }
}
