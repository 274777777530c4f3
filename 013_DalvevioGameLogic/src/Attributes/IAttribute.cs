/*
 * Contract for an identified float attribute, optionally capped, that modifiers or whole modifier
 * providers attach to and detach from.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Attributes
{
	public interface IAttribute : IIdentifiable
	{
		float Value { get; }
		IFloatFunction CapValueFunction { get; set; }

		void Attach(Modifier modifier);
		void Detach(Modifier modifier);
		void Attach(IModifierProvider modifierProvider);
		void Detach(IModifierProvider modifierProvider);
	}
}
