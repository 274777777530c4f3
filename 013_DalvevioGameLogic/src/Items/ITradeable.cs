using Dalvevio.GameLogic.Currency;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Items
{
	/// <summary>
	/// Represents a thing that can be traded or sold and has a monetary value.
	/// </summary>
	public interface ITradeable : IIdentifiable
	{
		/// <summary>
		/// Gets an object that refers to the owner of a given tradeable.
		/// </summary>
		IIdentifiable Owner { get; }

		/// <summary>
		/// Gets a value indicating which bag the tradeable resides in.
		/// </summary>
		IBag Bag { get; }

		/// <summary>
		/// Gets a value indicating the money value of the tradeable.
		/// </summary>
		Money Value { get; }

		/// <summary>
		/// Get a value indicating the size of the tradeable.
		/// </summary>
		float Size { get; }

		/// <summary>
		/// Get a value indicating the quantity of the tradeable.
		/// </summary>
		uint Quantity { get; }
	}
}
