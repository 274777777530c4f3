#region

using Dalvevio.Core.Compatibility.Annotations.ReSharper;

#endregion

namespace Dalvevio.AccountSystem.Client {
	/// <summary>
	/// Interface IInAppProduct
	/// </summary>
	[PublicAPI]
	public interface IInAppProduct {
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		int Id { get; }
		/// <summary>
		/// Gets the price.
		/// </summary>
		/// <value>The price.</value>
		string Price { get; }
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; }
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		string Description { get; }
		/// <summary>
		/// Gets the cliff chips.
		/// </summary>
		/// <value>The cliff chips.</value>
		int CliffChips { get; }
		/// <summary>
		/// Gets the currency.
		/// </summary>
		/// <value>The currency.</value>
		string Currency { get; }
		/// <summary>
		/// Gets the formatted price.
		/// </summary>
		/// <value>The formatted price.</value>
		string FormattedPrice { get; }
	}
}
