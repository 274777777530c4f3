/*
 * Data holder for one store product's display and price details, filled from plugin SKU info.
 */
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.Unity.ExternalServices.InAppBillingAndroid
{
	public class GoogleInAppProduct : IGoogleInAppProduct
	{
		public string Title { get; set; }

		public string Price { get; set; }

		public string FormattedPrice { get; set; }

		public string CurrencyCode { get; set; }

		public string Type { get; set; }

		public string Description { get; set; }

		public string ProductId { get; set; }

		public override string ToString()
		{
			// Lists every field in one line for logging; null fields print as empty text.
			return string.Format("<GoogleInAppProduct>: Title: {0}, Price: {1}, FormattedPrice: {2}, CurrencyCode: {3}, Type: {4}, Description: {5}, ProductId: {6}", Title, Price, FormattedPrice, CurrencyCode, Type, Description, ProductId);
		}
	}
}
