/*
 * Builds a named function call from the activity's trigger context and queues it as a source
 * result, together with the target and the IgnoreTarget flag. That result only produces a
 * visualization item. Only the target entry is declared as required; the function name and the
 * optional parameter are read without being declared.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class IdentifiableComponentFunctionCallCalculation : ASourceCalculation {
        /// <summary>
        /// Copied unchanged into the result and not otherwise read here.
        /// </summary>
        public bool IgnoreTarget { get; set; }

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries {
            get {
                yield return ContextEntries.IdentifiableComponentFunctionTarget;
            }
        }

        [UsedImplicitly]
        public IdentifiableComponentFunctionCallCalculation() {
        }

        public override void ApplyTo(ActivityParameters activityContext) {
            ITriggerActivityContext triggerActivityContext = activityContext.SourceWorkspace.TriggerActivityContext;

            string target = triggerActivityContext.GetString(ContextEntries.IdentifiableComponentFunctionTarget);
            string function = triggerActivityContext.GetString(ContextEntries.IdentifiableComponentFunctionName);

            IIdentifiableComponentFunctionCall functionCall;

            // The string parameter takes priority. When both a string and a number are present,
            // only the string is sent; when neither is present, the call carries a null object
            // value.
            if (triggerActivityContext.HasString(ContextEntries.IdentifiableComponentFunctionStringParameter)) {
                functionCall = new IdentifiableComponentFunctionCall<string>(function, triggerActivityContext.GetString(ContextEntries.IdentifiableComponentFunctionStringParameter));
            } else if (triggerActivityContext.HasNumber(ContextEntries.IdentifiableComponentFunctionFloatParameter)) {
                functionCall = new IdentifiableComponentFunctionCall<float>(function, triggerActivityContext.GetNumberAsFloat(ContextEntries.IdentifiableComponentFunctionFloatParameter));
            } else {
                functionCall = new IdentifiableComponentFunctionCall<object>(function, null);
            }

            activityContext.ResultBuilder.AddSourceResult(new IdentifiableComponentfunctionCallResult(target, IgnoreTarget, functionCall));
        }
    }
}
