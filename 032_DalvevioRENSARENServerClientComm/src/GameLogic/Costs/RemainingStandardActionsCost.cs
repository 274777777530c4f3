/*
 * Spends all of the source's remaining standard actions. CanBeAffordedBy computes that amount,
 * stores it on the source workspace and passes for any count of zero or more. DeductFrom reads the
 * status value again and reports it as the standard part of an action calculation result, with
 * zeros for the other pools.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ContextEntries = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity.ContextEntries;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public class RemainingStandardActionsCost : AnActivityCost, IBaseCost
    {
        private const int StandardActionsStatusValueId = 458754;

        public RemainingStandardActionsCost()
        {
        }

        public override bool CanBeAffordedBy(ActivityParameters context)
        {
            var actionCost = GetActionCost(context);

            // Side effect: the computed cost replaces the workspace's ActivityCost every time
            // affordability is checked.
            context.SourceWorkspace.ActivityCost = actionCost;

            // Zero remaining still passes, so only a negative count fails;
            // AllRemainingActionsCost, by contrast, needs some pool above zero.
            return actionCost.StandardActions >= 0;
        }

        public override void DeductFrom(ActivityParameters context)
        {
            // The current count goes in the second position, the same position
            // AllRemainingActionsCost uses for standard actions, so the whole pool is spent.
            context.ResultBuilder.AddSourceCostResult(
                    new ActionCalculationResult(
                            context.Source,
                            0,
                            (int) context.Source.GetStatusValueOrDefault(
                                    StandardActionsStatusValueId
                            ),
                            0,
                            0
                    )
            );
        }

        public override ActionCost GetActionCost(ActivityParameters context)
        {
            // Cast to int below, so the stored cost holds a whole number of actions.
            var standardActions =
                    context.Source.GetStatusValueOrDefault(
                            StandardActionsStatusValueId
                    );

            var actionPoints = new ActionCost { StandardActions = (int) standardActions };
            return actionPoints;
        }
    }
}
