/*
 * Holds the active runtime status effects keyed by effect id, together with a dispatcher factory
 * supplied at construction. Remove works by id, so it drops whichever entry holds that id, not
 * only the given instance.
 */
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.StatusEffects
{
    public class RuntimeStatusEffectContainer : ADictionaryContainerOfIdentifiables<RuntimeStatusEffect>, IRuntimeStatusEffectContainer {
        public IStatusEffectDispatcherFactory StatusEffectDispatcherFactory { get; private set; }

        public RuntimeStatusEffectContainer(IStatusEffectDispatcherFactory statusEffectDispatcherFactory)
        {
            StatusEffectDispatcherFactory = statusEffectDispatcherFactory;
        }

        public void Remove(RuntimeStatusEffect rhs) {
            // If the id is absent, Dictionary.Remove changes nothing and returns false.
            Dictionary.Remove(rhs.Id);
        }
    }
}
