/*
 * Entity-level counterpart of the source calculation. It transforms entity calculation parameters
 * into a basic activity parameter and overwrites its activity id and activity. It then adds a
 * RunActivityEntityCalculationResult keyed to that parameter's Source, carrying the TryRunFirst
 * flag.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class RunActivityEntityCalculation : AnEntityCalculation
    {
        public int ActivityId { get; set; }
        public Activity Activity { get; set; }

        public bool TryRunFirst { get; set; }

        public IBasicActivityParameterFromEntityParameterTransform Transform { get; set; }

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            // Transform must be assigned first, and the result is registered for the transformed
            // parameter's Source rather than for the calculation's target.
            var basicActivityParameter = Transform.Transform(entityCalculationParameters);
            basicActivityParameter.ActivityId = ActivityId;
            basicActivityParameter.Activity = Activity;
            entityCalculationParameters.ResultBuilder.AddEntityResult(basicActivityParameter.Source,
                new RunActivityEntityCalculationResult(basicActivityParameter.Source, basicActivityParameter, TryRunFirst));
        }
    }
}
