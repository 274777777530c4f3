/*
 * Trigger condition that matches only received aether feedback steps. When Context is not Any, the
 * step's context must be exactly that value. The condition counts as requiring something if the
 * base flags do or a specific context is chosen.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using System;

namespace RENSAREN.UnityCommons.Effects.Conditions
{
    [Serializable]
    public class AetherCondition : TriggerCondition
    {
        public AetherContext Context = AetherContext.Any;

        public override bool ReallyRequiresAnything()
        {
            return base.ReallyRequiresAnything() || Context != AetherContext.Any;
        }

        public override bool IsMatchingStep(AnEffectFeedback step)
        {
            // A step of any other feedback type never matches, whatever the context.
            var aef = step as ReceivedAetherEffectFeedback;
            if (aef != null)
            {
                if (Context == AetherContext.Any || aef.Context == Context)
                    return true;
            }
            return false;
        }
    }
}
