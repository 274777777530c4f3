/*
 * Passes when IsAgentDeadOrUnconscious reports the activity's source as dead or unconscious.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class SourceIsDeadOrUnconsciousCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.Source.IsAgentDeadOrUnconscious();
        }
    }
}
