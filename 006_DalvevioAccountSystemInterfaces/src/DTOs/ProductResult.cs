using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One product as the back end sells it. The store ids tie it to the platform's own product;
	/// which of them is set depends on the platform the list was asked for.
	/// </summary>
	[DataOnlyObject]
	public sealed class ProductResult {
		public int ProductId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public int CliffChips { get; set; }

		/// <summary>
		/// Callers print it with the invariant culture, so the decimal point never changes with
		/// the device locale.
		/// </summary>
		public decimal Price { get; set; }
		public string FormattedPrice { get; set; }
		public string Currency { get; set; }
		public string GoogleProductId { get; set; }
		public string AppleProductId { get; set; }
		public string TstoreProductId { get; set; }
	}

}
