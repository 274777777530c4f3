/*
 * Spends a fixed Amount of rage: affordable when the source's rage status value is at least
 * Amount, and deducted by queuing a rage calculation result of minus Amount.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class RageCost : AnActivityCost, IBaseCost
	{
		private const int RageStatusValueId = 458812;

		public int Amount { get; set; }

		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			// For example rage 5 with Amount 3 passes and Amount 6 fails; the value is read
			// straight from the source's status value container.
			return context
					.Source.GetComponent<StatusValueContainer>()
					.GetById(RageStatusValueId).Value
					>= Amount;
		}

		public override void DeductFrom(ActivityParameters context)
		{
			context.ResultBuilder.AddSourceCostResult(
				new RageCalculationResult(
					context.Source,
					-Amount
				)
			);
		}

		/// <summary>
		/// The reported ActionCost carries Amount in its StandardActions field; the rage value
		/// itself changes only through DeductFrom.
		/// </summary>
		public override ActionCost GetActionCost(ActivityParameters context)
		{
			return new ActionCost { StandardActions = Amount };
		}
	}
}
