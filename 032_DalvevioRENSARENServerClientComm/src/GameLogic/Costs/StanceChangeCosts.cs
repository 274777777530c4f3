/*
 * Delegates affordability and cost calculation to a StanceChangeCostsPreview and deducts whatever
 * cost it reports.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class StanceChangeCosts : AnActivityCost, IBaseCost
	{
		private readonly StanceChangeCostsPreview mPreview;

		public StanceChangeCosts()
		{
			mPreview = new StanceChangeCostsPreview();
		}

		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			return mPreview.CanBeAffordedBy(context);
		}

		public override void DeductFrom(ActivityParameters context)
		{
			var actionCost = GetActionCost(context);
			// A null cost means nothing to pay, so deduction ends quietly here instead of
			// throwing.
			if (actionCost == null)
			{
				return;
			}

			actionCost.DeductFrom(context);
		}

		public override ActionCost GetActionCost(ActivityParameters context)
		{
			return mPreview.GetActionCosts(context);
		}
	}
}
