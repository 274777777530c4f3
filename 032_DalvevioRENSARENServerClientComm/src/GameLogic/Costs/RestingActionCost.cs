/*
 * Spends a fixed Amount of resting actions: affordable when the source's resting-actions status
 * value is at least Amount, and deducted by queuing a resting action result of minus Amount.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ContextEntries = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity.ContextEntries;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class RestingActionCost : AnActivityCost, IBaseCost
	{
		private const int RestingActionsStatusValueId = 458756;

		public int Amount { get; set; }

		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			// For example 2 resting actions with Amount 2 passes, and with Amount 3 fails.
			return context.Source.GetComponent<StatusValueContainer>()
					.GetById(
						RestingActionsStatusValueId
					)
					.Value >= Amount;
		}

		public override void DeductFrom(ActivityParameters context)
		{
			// The deduction is queued on the result builder rather than changing the status value
			// directly.
			context.ResultBuilder.AddSourceCostResult(
				new RestingActionCalculationResult(
					context.Source,
					-Amount
				)
			);
		}

		public override ActionCost GetActionCost(ActivityParameters context)
		{
			// Unlike RageCost, the reported cost uses the matching RestingActions field.
			return new ActionCost { RestingActions = Amount };
		}
	}
}
