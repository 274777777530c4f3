/*
 * Source condition that passes when at least one entity keyed in the activity's target workspaces
 * is dead or unconscious. With no target workspaces it fails.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetDeadOrUnconsciousSourceCondition : ASourceCondition
    {
        public TargetDeadOrUnconsciousSourceCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context
                .TargetWorkspaces
                .Any(p => p.Key.IsAgentDead() || p.Key.IsAgentUnconscious());
        }
    }
}
