using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
	/// <summary>
	/// Represents a function that converts one value to another.
	/// These functions are often used in game operations
	/// where you need to map one range of values to another range.
	/// Examples are:
	///		Level -> Xp required to achieve next level
	///		Player level -> loot drops
	///		Mob type -> loot drops
	///		Mob personality -> attack strategy
	///		Item category -> how many effects are allowed on a given item
	/// </summary>
	public interface IFunction<TInput, TOutput> : IIdentifiable
	{
		/// <summary>
		/// The sequence overload maps each input to one output.
		/// </summary>
		IEnumerable<TOutput> Execute(IEnumerable<TInput> input);
		/// <summary>
		/// For example, a level function could map level 3 to the Xp needed to reach level 4.
		/// </summary>
		TOutput Execute(TInput input);
	}
}
