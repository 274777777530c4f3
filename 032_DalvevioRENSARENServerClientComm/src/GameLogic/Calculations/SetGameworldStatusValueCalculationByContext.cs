/*
 * Sets a status value on the gameworld's environment entity, using an id and a value taken from
 * the trigger context rather than from configuration.
 */
using System.Collections.Generic;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetGameworldStatusValueCalculationByContext : ASourceCalculation
    {
        /// <summary>
        /// Declares the two context keys that ApplyTo reads; the FullSerializer ignore attribute
        /// keeps this computed list out of serialized data.
        /// </summary>
        [FullSerializer.fsIgnoreAttribute]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                yield return TriggerActivity.ContextEntries.StatusValueId;
                yield return TriggerActivity.ContextEntries.Value;
            }
        }

        [ReSharper.UsedImplicitlyAttribute]
        public SetGameworldStatusValueCalculationByContext()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var contextTraits = activityContext.SourceWorkspace.TriggerActivityContext;

            var statusValueId = contextTraits.GetNumberAsInt(TriggerActivity.ContextEntries.StatusValueId);
            // Both entries are read through GetNumberAsInt, so the result receives integers.
            var value = contextTraits.GetNumberAsInt(TriggerActivity.ContextEntries.Value);

            activityContext.ResultBuilder.AddSourceResult(new SetGameworldStatusValueCalculationResult(statusValueId, value, activityContext.GameworldInstance.EnvironmentEntity));
        }
    }
}
