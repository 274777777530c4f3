/*
 * Adds one ScoutCalculationResult for the activity's target-selection entity, scouting that single
 * entity rather than its neighbours.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ScoutTargetCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.ResultBuilder.AddSourceResult(
                new ScoutCalculationResult(activityParameters.EntityForTargetSelection)
            );
        }
    }
}
