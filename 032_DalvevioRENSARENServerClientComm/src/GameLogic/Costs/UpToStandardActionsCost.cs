/*
 * Standard-action cost that takes up to TargetedActionCost, but never more than the source
 * currently has. The affordability check writes this capped amount to the workspace, and
 * DeductFrom deducts the same amount.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class UpToStandardActionsCost : AnActivityCost, IBaseCost
	{
	    private float mActionCost;

	    public int TargetedActionCost { get; set; }

	    [UsedImplicitly]
	    public UpToStandardActionsCost()
		{

		}

		/// <inheritdoc />
		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			ActionCost cost = this.GetActionCost(context);
			// Replaces the workspace's activity cost instead of adding to it. The check passes
			// only when at least one standard action is taken.
			context.SourceWorkspace.ActivityCost = GetActionCost(context);
			return cost.StandardActions > 0;
		}
        public  override  ActionCost GetActionCost(ActivityParameters context)
        {
            float statusValueOrDefault = context.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StandardActions);
            // Caps, then truncates. With 3 targeted and 1.5 available, the value is 1.5, cast to
            // 1; with 0.5 available it becomes 0, and the check fails.
            float value = TargetedActionCost <= statusValueOrDefault ? TargetedActionCost : statusValueOrDefault;
            return new ActionCost {StandardActions = (int)value};
        }

        public override void DeductFrom(ActivityParameters context)
        {
            // Deducts the capped cost computed in GetActionCost.
            mActionCost = GetActionCost(context).StandardActions;
            // Only standard actions are deducted; movement, resting and rage stay at 0.
            context.ResultBuilder.AddSourceCostResult(new ActionCalculationResult(context.Source, 0, (int) mActionCost, 0, 0));
        }
	}
}
