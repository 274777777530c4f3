using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Schedules a call to the source entity's detection system's Update() method
    /// </summary>
    public class DetectionSystemUpdateSourceCalculation : ASourceCalculation
    {
        [UsedImplicitly]
        public DetectionSystemUpdateSourceCalculation() { }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // Queued as a source result, so the update targets the activity source rather than
            // each affected entity.
            activityContext.ResultBuilder.AddSourceResult(new DetectionSystemUpdateCalculationResult(activityContext.Source));
        }
    }
}
