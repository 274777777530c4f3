/*
 * Holds the standard, movement, resting and rage action counts that an activity spends, and checks
 * and deducts them against an agent's status values. Before any check or deduction,
 * ConvertMovementActions passes the movement part through the entity's IActionCostConverter
 * component, or through a no-conversion default. That converter decides how many standard actions
 * must cover movement the agent cannot pay for. GetActionCost returns this converted copy, the
 * affordability checks compare it with the agent's current pools, and DeductFrom hands an
 * ActionCalculationResult to the context's result builder. CanBeAffordedBy also adds the converted
 * cost to the source workspace, so repeated calls on one context accumulate.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public class ActionCost : AnActivityCost, IBaseCost
    {
        /// <summary>
        /// Amount of standard actions.
        /// </summary>
        public int StandardActions { get; set; }

        /// <summary>
        /// Amount of movement actions.
        /// </summary>
        public int MovementActions { get; set; }

        /// <summary>
        /// Amount of resting actions.
        /// </summary>
        public int RestingActions { get; set; }

        /// <summary>
        /// Amount of rage actions.
        /// </summary>
        public int RageActions { get; set; }

        [UsedImplicitly]
        public ActionCost()
        {
        }

        /// <summary>
        /// True only when all four counts are exactly zero; a negative count makes the cost
        /// non-empty.
        /// </summary>
        public bool IsEmpty()
        {
            return StandardActions == 0 && MovementActions == 0 && RestingActions == 0 && RageActions == 0;
        }

        /// <summary>
        /// Gets the costs' converter of the specified entity.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="entity">The entity.</param>
        /// <returns>A cost converter.</returns>
        public static IActionCostConverter GetActionCostConverter(EntitySystem entitySystem, Entity entity)
        {
            IActionCostConverter actionCostConverter;
            // The entity's own converter component takes precedence. Entities without one use the
            // shared NoConversionActionCostConverter, so each entity opts into conversion.
            if (!entitySystem.TryGetComponent(entity, out actionCostConverter))
            {
                return sDefaultConverter;
            }

            return actionCostConverter;
        }

        /// <summary>
        /// Adds the specified costs.
        /// </summary>
        /// <param name="value0">The first value.</param>
        /// <param name="value1">The second value.</param>
        /// <returns>A <see cref="ActionCost" /> with the added costs.</returns>
        public static ActionCost operator +(ActionCost value0, ActionCost value1)
        {
            // Sums field by field into a new instance and leaves both operands unchanged; neither
            // operand may be null. Example: (2 standard, 1 movement) + (1 standard, 3 movement)
            // gives 3 standard and 4 movement.
            return new ActionCost
            {
                MovementActions = value0.MovementActions + value1.MovementActions,
                StandardActions = value0.StandardActions + value1.StandardActions,
                RestingActions = value0.RestingActions + value1.RestingActions,
                RageActions = value0.RageActions + value1.RageActions
            };
        }

        public override ActionCost GetActionCost(ActivityParameters context)
        {
            int neededMovementActions;
            int neededStandardActions;
            // Only the standard and movement counts go through conversion; resting and rage are
            // copied unchanged.
            ConvertMovementActions(context.EntitySystem,
                                   context.Source,
                                   StandardActions,
                                   MovementActions,
                                   out neededMovementActions,
                                   out neededStandardActions);

            return new ActionCost
            {
                MovementActions = neededMovementActions,
                StandardActions = neededStandardActions,
                RestingActions = RestingActions,
                RageActions = RageActions
            };
        }

        /// <summary>
        /// Checks this cost on its own. It does not add the cost to the workspace or count earlier
        /// activity costs, and a dead or unconscious agent can never afford it.
        /// </summary>
        public bool CanBeAffordedSingleBy(ActivityParameters context)
        {
            if (context.Source.IsAgentDeadOrUnconscious())
            {
                return false;
            }
            ActionCost actionCosts = this.GetActionCost(context);
            float currentMovementActionsForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.MovementActions);
            float currentActionsForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.StandardActions);
            float currentRestingActionsForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.RestingActions);
            // Rage is compared in units of three status points. A Rage value of 7 gives 7 / 3 ≈
            // 2.33, which covers a RageActions cost of 2 but not 3.
            float currentRageForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.Rage) / 3f;

            // Every pool must cover its part; a shortfall in any one of them fails the whole
            // check.
            if (currentMovementActionsForSourceEntity >= actionCosts.MovementActions
                && currentActionsForSourceEntity >= actionCosts.StandardActions
                && currentRestingActionsForSourceEntity >= actionCosts.RestingActions
                && currentRageForSourceEntity >= actionCosts.RageActions)
            {
                return true;
            }

            return false;
        }

        public override bool CanBeAffordedBy(ActivityParameters context)
        {
            if (context.Source.IsAgentDeadOrUnconscious())
            {
                return false;
            }

            ActionCost actionCosts = this.GetActionCost(context);
            // Adds this converted cost to the workspace total, so when several costs are checked
            // on one context, the comparison below runs against the running sum. The workspace
            // keeps the added amount even when the check fails.
            context.SourceWorkspace.ActivityCost += actionCosts;
            float currentMovementActionsForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.MovementActions);
            float currentActionsForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.StandardActions);
            float currentRestingActionsForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.RestingActions);
            float currentRageForSourceEntity = context.Source.GetStatusValueOrDefault(
                        GameLogicIDs.AgentStatusValues.Rage) / 3f;
            ActionCost combinedHypotheticalCosts = context.SourceWorkspace.ActivityCost;
            // Previous activity costs are added only in the base-costs-and-conditions usage.
            // Operator + builds a new instance, so the workspace's ActivityCost itself is not
            // changed here.
            if (context.Usage == ActivityUsage.BaseCostsAndConditions)
            {
                if (context.SourceWorkspace.PreviousActivityCosts != null)
                {
                    combinedHypotheticalCosts += context.SourceWorkspace.PreviousActivityCosts;
                }
            }

            if (currentMovementActionsForSourceEntity >= combinedHypotheticalCosts.MovementActions
                && currentActionsForSourceEntity >= combinedHypotheticalCosts.StandardActions
                && currentRestingActionsForSourceEntity >= combinedHypotheticalCosts.RestingActions
                && currentRageForSourceEntity >= combinedHypotheticalCosts.RageActions)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recomputes the conversion from the agent's current pools at deduction time. If the pools
        /// changed since an earlier check, the split between movement and standard actions can
        /// differ from what that check saw.
        /// </summary>
        public override void DeductFrom(ActivityParameters context)
        {
            int neededMovementActions;
            int neededStandardActions;
            ConvertMovementActions(context.EntitySystem,
                                   context.Source,
                                   StandardActions,
                                   MovementActions,
                                   out neededMovementActions,
                                   out neededStandardActions);
            ActionCalculationResult result = new ActionCalculationResult(context.Source,
                                                                         neededMovementActions,
                                                                         neededStandardActions,
                                                                         RestingActions,
                                                                         RageActions);

            // The deduction is handed to the result builder as a source cost result instead of
            // being applied to status values here.
            context.ResultBuilder.AddSourceCostResult(result);
        }

        /// <summary>
        /// Builds a cost for the entity that is already converted; RageActions is left at 0.
        /// </summary>
        public static ActionCost CreateForCosts(EntitySystem entitySystem, Entity entity, int standardActions, int movementActions,
                                       int restingActions)
        {

            int neededMovementActions;
            int neededStandardActions;
            ConvertMovementActions(entitySystem,
                                   entity,
                                   standardActions,
                                   movementActions,
                                   out neededMovementActions,
                                   out neededStandardActions);

            return new ActionCost()
            {
                MovementActions = neededMovementActions,
                StandardActions = neededStandardActions,
                RestingActions = restingActions
            };
        }

        /// <summary>
        /// A null entity skips conversion and returns the counts unchanged. Otherwise the
        /// converter's amount moves from movement to standard one for one, so the total stays the
        /// same. For example, 5 movement and 1 standard with a converter returning 3 yields 2
        /// movement and 4 standard.
        /// </summary>
        private static void ConvertMovementActions(EntitySystem entitySystem, Entity entity, int standardActions, int movementActions, out int neededMovementActions, out int neededStandardActions)
        {
            neededMovementActions = movementActions;
            neededStandardActions = standardActions;
            if(entity == null)
            {
                return;
            }
            StatusValueContainer statusValueContainer = entitySystem.GetComponent<StatusValueContainer>(entity);
            int amountOfStandardActionsToBeConvertedToMovementActions = GetActionCostConverter(entitySystem, entity).AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(movementActions, statusValueContainer);

            neededMovementActions = movementActions - amountOfStandardActionsToBeConvertedToMovementActions;
            neededStandardActions = standardActions + amountOfStandardActionsToBeConvertedToMovementActions;
        }

        /// <summary>
        /// Stateless fallback, shared across all instances, for entities that carry no converter
        /// component.
        /// </summary>
        private static readonly IActionCostConverter sDefaultConverter = new NoConversionActionCostConverter();
    }
}
