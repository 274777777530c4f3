/*
 * Suspends a trigger whose id comes from the activity's trigger context. RequiredContextEntries
 * declares TriggerId as a needed entry. ApplyTo reads that id and adds a source result labelled
 * "Suspending" that wraps the trigger system's SuspendTriggerOperation, leaving the actual call to
 * that result.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SuspendTriggerOperationCalculation : ASourceCalculation
    {
        /// <summary>
        /// Excluded from FullSerializer serialization, since the value is produced by the getter.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                yield return ContextEntries.TriggerId;
            }
        }

        [UsedImplicitly]
        public SuspendTriggerOperationCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            string triggerId = activityContext.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.TriggerId);
            // Bound as a delegate to this gameworld's trigger system; nothing is suspended at this
            // point.
            Action<string> triggerOperation = activityContext.GameworldInstance.TriggerSystem.SuspendTriggerOperation;
            activityContext.ResultBuilder.AddSourceResult(new AddSuspendResumeTriggerOperationCalculationResult("Suspending", triggerOperation, triggerId));
        }
    }
}
