/*
 * Passes while the source has more than zero movement actions; a source lacking that status value
 * counts as 0 and fails.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class MovementActionRemainingCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.MovementActions, 0f) > 0f;
        }
    }
}
