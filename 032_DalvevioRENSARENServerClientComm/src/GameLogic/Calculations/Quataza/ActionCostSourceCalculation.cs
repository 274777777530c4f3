/*
 * Queues an ActionCostSourceCalculationResult on the activity's source, carrying the configured
 * standard, movement and resting action counts. The check that the cost can be afforded, and the
 * deduction itself, happen later, when that result is applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ActionCostSourceCalculation : ASourceCalculation
	{
        public int StandardActions { get; set; }

		public int MovementActions { get; set; }

		public int RestingActions { get; set; }
	
		[UsedImplicitly]
		public ActionCostSourceCalculation()
		{
			
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
            var result = new ActionCostSourceCalculationResult(activityContext.Source, activityContext, StandardActions, MovementActions, RestingActions);
		    activityContext.ResultBuilder.AddEntityResult(activityContext.Source, result);
		}
	}
}
