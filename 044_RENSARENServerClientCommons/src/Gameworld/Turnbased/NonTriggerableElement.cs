/*
 * Wraps a triggerable element so it still answers DoesAccept through the wrapped element but
 * ignores Fire, letting a trigger match it without any effect.
 */
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class NonTriggerableElement : ITriggerableElement
    {
        private readonly ITriggerableElement mDecoratedElement;

        public NonTriggerableElement(ITriggerableElement decoratedElement)
        {
            mDecoratedElement = decoratedElement;
        }

        public void Fire(ulong triggerId)
        { }

        public bool DoesAccept(ulong triggerId)
        {
            return mDecoratedElement.DoesAccept(triggerId);
        }
    }
}
