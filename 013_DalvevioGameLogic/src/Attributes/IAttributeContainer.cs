/*
 * Contract for an appendable attribute container: attach or detach modifiers and modifier
 * providers, and set or increase an attribute's base value by id.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Attributes
{
	public interface IAttributeContainer : IAppendableContainerOfIdentifiables<IAttribute>
	{
		void Attach(IModifierProvider modifierProvider);
		void Detach(IModifierProvider modifierProvider);
		void Attach(Modifier modifier);
		void Detach(Modifier modifier);
		void Set(ulong attributeId, float newBaseValue);
		void Increase(ulong attributeId, float delta);
	}
}
