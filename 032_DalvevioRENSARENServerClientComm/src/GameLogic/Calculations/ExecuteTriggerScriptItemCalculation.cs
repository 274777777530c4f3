/*
 * Reads a trigger script item id from the activity's trigger context and queues an
 * ExecuteTriggerScriptItemResult for it, which later finds and runs that script item. It declares
 * that id as its one required context entry.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class ExecuteTriggerScriptItemCalculation : ASourceCalculation {
        /// <summary>
        /// fsIgnore keeps this computed list out of FullSerializer data.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries {
            get {
                yield return ContextEntries.TriggerScriptItemId;
            }
        }

        [UsedImplicitly]
        public ExecuteTriggerScriptItemCalculation() {
        }

        public override void ApplyTo(ActivityParameters activityContext) {
            activityContext.ResultBuilder.AddSourceResult(new ExecuteTriggerScriptItemResult(activityContext.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.TriggerScriptItemId)));
        }
    }
}
