/*
 * Passes only if the source's standard actions minus the standard-action cost of the path to the
 * target stay above zero; 4 minus 4 fails, and a missing value counts as 0.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class HasActionPointsLeftAfterMovementCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StandardActions, 0f) - context.GameworldInstance.LocomotionSystem.GetCostsForPathTo(context.Source, context.TargetPosition, context.SourceWorkspace.MovementPath).StandardActions > 0f;
        }
    }
}
