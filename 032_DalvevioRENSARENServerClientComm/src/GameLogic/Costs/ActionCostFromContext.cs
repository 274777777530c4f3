/*
 * Charges standard actions equal to an integer read from the trigger context, by default the
 * AdditionalActionPoints entry. GetActionCost builds the cost, and the afford and deduct methods
 * delegate to it, treating a missing cost as free.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ContextEntries = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity.ContextEntries;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class ActionCostFromContext : AnActivityCost, IBaseCost
	{
		public ContextEntryInt ContextParameter { get; set; } =
			SkillParameters.AdditionalActionPoints;

		[UsedImplicitly]
		public ActionCostFromContext()
		{
		}

		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			var actionCost = GetActionCost(context);
			// A null cost means no extra points were requested, so the check passes.
			return actionCost == null || actionCost.CanBeAffordedBy(context);
		}

		public override void DeductFrom(ActivityParameters context)
		{
			var actionCost = GetActionCost(context);
			actionCost?.DeductFrom(context);
		}

		public override ActionCost GetActionCost(ActivityParameters context)
		{
			var value = context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(
				ContextParameter
			);

			// For example 2 yields a cost of 2 standard actions, while 0 or -1 yields null and
			// nothing is charged.
			if (value > 0)
			{
				return new ActionCost { StandardActions = value };
			}

			return null;
		}
	}
}
