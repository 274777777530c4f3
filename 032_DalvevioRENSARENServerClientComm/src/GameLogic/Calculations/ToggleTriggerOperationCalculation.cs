/*
 * Reads a trigger id from the activity's trigger context and queues a result that toggles that
 * trigger's operation on the gameworld's trigger system once state changes are applied. The
 * trigger id is declared as the only required context entry.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class ToggleTriggerOperationCalculation : ASourceCalculation {
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries {
            get {
                yield return ContextEntries.TriggerId;
            }
        }
        
        [UsedImplicitly]
        public ToggleTriggerOperationCalculation() {
        }
        
        public override void ApplyTo(ActivityParameters activityContext) {
            string triggerId = activityContext.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.TriggerId);
            // The delegate is bound now to this activity's trigger system, but nothing runs until
            // the result's ApplySingleStateChange invokes it with the trigger id.
            Action<string> action = activityContext.GameworldInstance.TriggerSystem.ToggleTriggerOperation;

            activityContext.ResultBuilder.AddSourceResult(new AddSuspendResumeTriggerOperationCalculationResult("Toggling", action, triggerId));
        }
    }
}
