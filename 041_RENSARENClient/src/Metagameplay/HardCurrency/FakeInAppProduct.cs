/*
 * Holds one in-app product's details as plain fields behind public get/set properties, which
 * satisfies IInAppProduct with no lookup, computation or validation, so whatever a caller assigns
 * is returned unchanged.
 */
using Dalvevio.AccountSystem.Client;

namespace RENSAREN.Client.Metagameplay.HardCurrency
{
	public class FakeInAppProduct : IInAppProduct
	{
		private int id;
		private string price;
		private string name;
		private string description;
		private int cliffChips;
		private string currency;
		private string formattedPrice;

		public int Id {
			get { return id; }
			set { id = value; }
		}
		/// <summary>
		/// Price and FormattedPrice are separate fields, and setting one never updates the other,
		/// so the caller must keep them consistent.
		/// </summary>
		public string Price {
			get { return price; }
			set { price = value; }
		}
		public string Name {
			get { return name; }
			set { name = value; }
		}
		public string Description {
			get { return description; }
			set { description = value; }
		}
		/// <summary>
		/// Any int is accepted here, including zero or negative values.
		/// </summary>
		public int CliffChips {
			get { return cliffChips; }
			set { cliffChips = value; }
		}
		public string Currency {
			get { return currency; }
			set { currency = value; }
		}
		public string FormattedPrice {
			get { return formattedPrice; }
			set { formattedPrice = value; }
		}
	}
}
