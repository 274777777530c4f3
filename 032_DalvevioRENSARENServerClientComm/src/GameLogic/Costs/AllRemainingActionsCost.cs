/*
 * Costs everything left in the source's action pools: standard, movement, resting, and rage
 * converted at three rage per action. CanBeAffordedBy computes that cost, stores it on the source
 * workspace and passes while any pool is above zero. DeductFrom reads the status values again and
 * reports all pools as one action calculation result.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ContextEntries = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity.ContextEntries;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class AllRemainingActionsCost : AnActivityCost, IBaseCost
	{
		/// <summary>
		/// Status value ids used to look up each pool on the source; the rage id is the same one
		/// RageCost reads.
		/// </summary>
		private const int StandardActionsStatusValueId = 458754;
		private const int MovementActionsStatusValueId = 458755;
		private const int RestingActionsStatusValueId = 458756;
		private const int RageStatusValueId = 458812;

		public AllRemainingActionsCost()
		{
		}

		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			var actionCost = GetActionCost(context);

			// This check has a side effect: the computed cost replaces whatever ActivityCost the
			// workspace held.
			context.SourceWorkspace.ActivityCost = actionCost;

			// This passes if any pool is above zero, so it fails when
			// nothing is left.
			return actionCost.StandardActions > 0
					|| actionCost.MovementActions > 0
					|| actionCost.RestingActions > 0
					|| actionCost.RageActions > 0;
		}

		public override ActionCost GetActionCost(ActivityParameters context)
		{
			var standardActions = context.Source.GetStatusValueOrDefault(
				StandardActionsStatusValueId
			);
			var movementActions = context.Source.GetStatusValueOrDefault(
				MovementActionsStatusValueId
			);
			var restingActions = context.Source.GetStatusValueOrDefault(
				RestingActionsStatusValueId
			);
			// Rage is converted at three points per action and truncated by the int cast below, so
			// 7 rage gives 2.33 and then 2 rage actions.
			var rageActions = context.Source.GetStatusValueOrDefault(
				RageStatusValueId
			) / 3f;

			var actionPoints = new ActionCost
			{
				MovementActions = (int)movementActions,
				StandardActions = (int)standardActions,
				RestingActions = (int)restingActions,
				RageActions = (int)rageActions
			};

			return actionPoints;
		}

		public override void DeductFrom(ActivityParameters context)
		{
			// Values are read fresh rather than taken from GetActionCost and passed in the order
			// movement, standard, resting, rage. The rage term is cast first and then
			// integer-divided, so 7 rage again gives 2.
			context.ResultBuilder.AddSourceCostResult(
				new ActionCalculationResult(
					context.Source,
					(int)context.Source.GetStatusValueOrDefault(
						MovementActionsStatusValueId
					),
					(int)context.Source.GetStatusValueOrDefault(
						StandardActionsStatusValueId
					),
					(int)context.Source.GetStatusValueOrDefault(
						RestingActionsStatusValueId
					),
					(int)context.Source.GetStatusValueOrDefault(
						RageStatusValueId
					) / 3
				)
			);
		}
	}
}
