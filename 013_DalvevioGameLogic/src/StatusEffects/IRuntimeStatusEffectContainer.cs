/*
 * Internal container of runtime status effects that also supports removal and exposes a dispatcher
 * factory.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.StatusEffects
{
	internal interface IRuntimeStatusEffectContainer : IAppendableContainerOfIdentifiables<RuntimeStatusEffect>
	{
		void Remove(RuntimeStatusEffect rhs);

		IStatusEffectDispatcherFactory StatusEffectDispatcherFactory { get; }
	}
}
