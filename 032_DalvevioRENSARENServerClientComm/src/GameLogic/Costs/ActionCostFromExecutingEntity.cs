/*
 * Charges standard actions equal to a status value on the executing entity, chosen by
 * StatusValueId. GetActionCost builds the cost and the other two methods delegate to it; a
 * non-positive value means no cost.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class ActionCostFromExecutingEntity : AnActivityCost, IBaseCost
	{
		public int StatusValueId { get; set; }

		[UsedImplicitly]
		public ActionCostFromExecutingEntity()
		{
		}

		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			var actionCost = GetActionCost(context);
			return actionCost == null || actionCost.CanBeAffordedBy(context);
		}

		public override void DeductFrom(ActivityParameters context)
		{
			var actionCost = GetActionCost(context);
			actionCost?.DeductFrom(context);
		}

		public override ActionCost GetActionCost(ActivityParameters context)
		{
			// The value is read from ExecutingEntity, not from Source, and cast to int before the
			// check.
			var actionPoints = (int)context.ExecutingEntity.GetStatusValueOrDefault(
				StatusValueId
			);

			// For example 3 yields 3 standard actions; 0 or below yields null, which
			// CanBeAffordedBy accepts and DeductFrom skips.
			if (actionPoints > 0)
			{
				return new ActionCost { StandardActions = actionPoints };
			}

			return null;
		}
	}
}
