/*
 * Condition fixed at construction that matches damage feedback whose context equals the stored
 * one, and has no source or target flags.
 */
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.UnityCommons.Effects.Conditions
{
    public class DamageContextCondition : ITriggerCondition
    {
        private readonly DamageContext mContext;

        public DamageContextCondition(DamageContext context)
        {
            mContext = context;
        }

        public bool ReallyRequiresAnything()
        {
            return mContext != DamageContext.Any;
        }

        public bool IsMatchingStep(AnEffectFeedback step)
        {
            var dmg = step as DamageEffectFeedback;
            // Unlike DamageCondition, a stored context of Any is compared literally, so it matches
            // only feedback whose own context is Any.
            return dmg != null && mContext == dmg.Context;
        }
    }
}
