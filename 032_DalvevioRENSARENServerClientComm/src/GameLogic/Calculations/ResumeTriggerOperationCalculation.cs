/*
 * Queues a step that resumes a suspended trigger operation. ApplyTo reads the trigger id from the
 * context and binds the current gameworld's TriggerSystem.ResumeTriggerOperation as a delegate. It
 * hands both, with the label "Resuming", to the shared suspend/resume result.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
	public class ResumeTriggerOperationCalculation : ASourceCalculation {

		[fsIgnore]
		public override System.Collections.Generic.IEnumerable<string> RequiredContextEntries {
			get {
				yield return TriggerActivity.ContextEntries.TriggerId;
			}
		}

	    [UsedImplicitly]
	    public ResumeTriggerOperationCalculation() {}

	    public override void ApplyTo(ActivityParameters activityContext) {

			string triggerId = activityContext.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.TriggerId);
			// Creating the delegate binds it to this TriggerSystem instance but does not call it,
			// so the resume runs only when the result invokes it.
			Action<string> resumeTriggerFunction = activityContext.GameworldInstance.TriggerSystem.ResumeTriggerOperation;

			activityContext.ResultBuilder.AddSourceResult(new AddSuspendResumeTriggerOperationCalculationResult("Resuming", resumeTriggerFunction, triggerId));
		}
	}
}
