/*
 * Reads an integer from the trigger activity context's Value entry and queues a result for the
 * source that carries that number together with StatusValueId. RequiredContextEntries lists that
 * one entry, and fsIgnore keeps this computed list out of FullSerializer output.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyStatusValueByAmountFromContextCalculation : ASourceCalculation
    {
        public int StatusValueId { get; set; }

        [FullSerializer.fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { yield return TriggerActivity.ContextEntries.Value; } }

        [UsedImplicitly]
        public ModifyStatusValueByAmountFromContextCalculation()
        {
        }
        
        public override void ApplyTo(ActivityParameters activityContext)
        {
            // The number is read when ApplyTo runs, not when the calculation is configured. For
            // example, a context Value of 5 passes 5 to the result.
            var value = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.Value);
            activityContext.ResultBuilder.AddSourceResult(new ModifyStatusValueByAmountCalculationResult(activityContext.Source, StatusValueId, value));
        }
    }
}
