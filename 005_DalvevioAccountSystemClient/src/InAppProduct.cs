namespace Dalvevio.AccountSystem.Client
{
    using Dalvevio.AccountSystem.Interfaces;
    using Dalvevio.Core.Compatibility.Annotations;

    /// <summary>
    /// Represents an in-game product.
    /// </summary>
    [DataOnlyObject]
    internal sealed class InAppProduct : IInAppProduct
    {
        public int Id { get; set; }
        /// <summary>
        /// Price and Currency are sent back to the back end when a purchase is committed or
        /// cancelled. They hold the placeholder text when the store did not list the product.
        /// </summary>
        public string Price {get;set;}
        public string FormattedPrice { get;set;}

        /// <summary>
        /// Fetches the name of the product.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A message that briefly describes the item.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Fetches the associated cliff chips associated for the product.
        /// </summary>
        public int CliffChips { get; set; }

        /// <summary>
        /// An ISO currency code from the store, or the placeholder text when the store did not
        /// return this product.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Contains the ID of the steam product containing this micro-transaction.
        /// </summary>
        internal int SteamProductId { get; set; }

        /// <summary>
        /// Contains the ID of the google product containing this micro-transaction.
        /// </summary>
        internal string GoogleProductId { get; set; }

        /// <summary>
        /// Contains the ID of the Apple product containing this micro-transaction.
        /// </summary>
        internal string AppleProductId { get; set; }

        /// <summary>
        /// Contains the ID of the TStore product containing this micro-transaction.
        /// </summary>
        internal string TstoreProductId { get; set; }

        /// <summary>
        /// The 2 upper case ISO Country Code. See http://en.wikipedia.org/wiki/ISO_3166-1_alpha-2
        /// An empty country code means this product is alright for all countries.
        /// </summary>
        public string Country { get; set; }
    }
}
