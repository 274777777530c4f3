/*
 * Trigger condition that matches only damage feedback steps. When Context is not Any, the step's
 * context must be exactly that value. The condition counts as requiring something if a specific
 * context is chosen or the base flags do.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using System;

namespace RENSAREN.UnityCommons.Effects.Conditions
{
    [Serializable]
    public class DamageCondition : TriggerCondition
    {
        public DamageContext Context = DamageContext.Any;

        public override bool ReallyRequiresAnything()
        {
            return Context != DamageContext.Any || base.ReallyRequiresAnything();
        }

        public override bool IsMatchingStep(AnEffectFeedback step)
        {
            // A step of any other feedback type never matches, whatever the context.
            var dmg = step as DamageEffectFeedback;
            if (dmg != null)
            {
                if (Context == DamageContext.Any || Context == dmg.Context)
                    return true;
            }
            return false;
        }
    }
}
