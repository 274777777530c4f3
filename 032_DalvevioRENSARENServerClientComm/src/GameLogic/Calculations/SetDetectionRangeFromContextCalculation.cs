/*
 * Reads an integer from the trigger activity context's Value entry. It then queues a
 * SetSourceDetectionRangeResult for the source, which sets the source's visual near detection
 * range to that number when applied.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetDetectionRangeFromContextCalculation : ASourceCalculation
    {
        /// <summary>
        /// Built on each enumeration and skipped by FullSerializer. It lists the one context entry
        /// that ApplyTo reads.
        /// </summary>
        [FullSerializer.fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { yield return TriggerActivity.ContextEntries.Value; } }

        [UsedImplicitly]
        public SetDetectionRangeFromContextCalculation()
        {
        }
        
        public override void ApplyTo(ActivityParameters activityContext)
        {
            var value = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.Value);
            activityContext.ResultBuilder.AddSourceResult(new SetSourceDetectionRangeResult(activityContext.Source, value));
        }
    }
}
