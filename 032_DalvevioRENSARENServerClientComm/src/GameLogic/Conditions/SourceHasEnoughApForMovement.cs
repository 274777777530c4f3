/*
 * Decides whether the source can pay for moving to the target plus AdditionalStandardActions.
 * GetActionCosts builds the cost, or null for an unreachable target, and IsAffordable compares it
 * with the source's movement and standard actions after the cost converter shifts part of the
 * movement cost onto standard actions.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Whether the source has enough AP to perform a move
    /// </summary>
    public class SourceHasEnoughApForMovement : ASourceCondition
    {
        public int AdditionalStandardActions { get; set; }
        public bool CanBeSelfTargeted { get; set; }

        [UsedImplicitly]
        public SourceHasEnoughApForMovement() : base() {}

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var actionCosts = GetActionCosts(context);

            return IsAffordable(actionCosts, context);
        }

        private bool IsAffordable(ActionCost costs, ActivityParameters context)
        {
            // An unreachable path yields no cost, which fails the condition.
            if(costs == null)
            {
                return false;
            }

            var statusValueContainer = context.EntitySystem.GetComponent<StatusValueContainer>(context.Source);
            // The converter reports how many standard actions must be converted to cover the
            // movement cost, given the container's current values.
            var standardActionsToConvert =
                ActionCost.GetActionCostConverter(context.EntitySystem, context.Source)
                    .AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(
                        costs.MovementActions, statusValueContainer);
            // Example: a cost of 3 movement and 1 standard action with a converted amount of 1
            // needs 2 movement and 2 standard actions, and both must be available.
            var movementActionsNeeded = costs.MovementActions - standardActionsToConvert;
            var standardActionsNeeded = costs.StandardActions + standardActionsToConvert;

            return statusValueContainer.GetMovementActions() >= movementActionsNeeded &&
                   statusValueContainer.GetStandardActions() >= standardActionsNeeded;
        }

        private ActionCost GetActionCosts(ICalculationParameters context)
        {
            ActionCost costs;
            // Base-cost evaluation charges only the additional standard actions and skips pathing.
            if (context.Usage == ActivityUsage.BaseCostsAndConditions)
            {
                costs = new ActionCost
                {
                    StandardActions = AdditionalStandardActions
                };
            }
            else if (CanBeSelfTargeted && context.TargetPosition == context.Source.GetAgentGridPosition())
            {
                // When self targeted don't check for movement
                costs = new ActionCost
                {
                    StandardActions = AdditionalStandardActions,
                };
            }
            else
            {
                // The path cost comes from the locomotion system, which uses the movement path
                // already held in the source workspace.
                var neededActions = context.GameworldInstance.LocomotionSystem.GetCostsForPathTo(
                    context.Source,
                    context.TargetPosition,
                    context.SourceWorkspace.MovementPath
                );

                if (!neededActions.Reachable)
                    return null;

                costs = CreateActionCosts(neededActions);
            }

            return costs;
        }

        /// <summary>
        /// Keeps the path's movement actions and adds AdditionalStandardActions to its standard
        /// actions; for example, 2 standard actions for the path plus 1 extra gives 3.
        /// </summary>
        private ActionCost CreateActionCosts(NeededActionsForMovement neededActions)
        {
            return new ActionCost
            {
                MovementActions = neededActions.MovementActions,
                StandardActions = neededActions.StandardActions + AdditionalStandardActions
            };
        }
    }
}
