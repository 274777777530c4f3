/*
 * Source-side calculation that turns activity parameters into a basic activity parameter through
 * the configured Transform. It stamps that parameter with this calculation's activity id and
 * activity, then queues a RunActivityEntityCalculationResult for the parameter's source entity,
 * carrying the TryRunFirst flag.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class RunActivityCalculation : ASourceCalculation
    {
        public int ActivityId { get; set; }
        public Activity Activity { get; set; }

        public bool TryRunFirst { get; set; }

        public IBasicActivityParameterFromActivityParameterTransform Transform { get; set; }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // Transform must be assigned before ApplyTo runs, and the id and activity written next
            // override whatever the transform produced.
            var basicActivityParameter = Transform.Transform(activityParameters);
            basicActivityParameter.ActivityId = ActivityId;
            basicActivityParameter.Activity = Activity;
            activityParameters.ResultBuilder.AddEntityResult(basicActivityParameter.Source,
                new RunActivityEntityCalculationResult(basicActivityParameter.Source, basicActivityParameter, TryRunFirst));
        }
    }
}
