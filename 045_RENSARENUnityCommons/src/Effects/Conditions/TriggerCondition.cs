/*
 * Base for serializable trigger conditions. It has four flags that all default to true, and
 * subclasses supply the step matching.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.UnityCommons.Effects.Conditions
{
    [Serializable]
    public abstract class TriggerCondition : ITriggerCondition
    {
        public bool Source = true;
        public bool Targets = true;
        public bool Ship = true;
        public bool Character = true;

        public abstract bool IsMatchingStep(AnEffectFeedback step);

        public virtual bool ReallyRequiresAnything()
        {
            // The condition requires something once any flag is cleared; for example, Ship set to
            // false makes this return true.
            return !(Source && Targets && Ship && Character);
        }
    }
}
