using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the state of the target is of higher awareness or is equal of the awareness state defined on the condition
    /// </summary>
	public class TargetAwarenessReachedCondition : AnEntityCondition {
		/// <summary>
		/// Awareness state the target must have reached, compared by its position in the target's
		/// own state order.
		/// </summary>
		public int StateId { get; set; }

        [UsedImplicitly]
        public TargetAwarenessReachedCondition() {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context) {
		    // A target with no awareness component never reaches any level.
		    AwarenessStateComponent awarenessCurrentState = context.Target.GetComponent<AwarenessStateComponent>();
            if (awarenessCurrentState == null)
            {
               return false;
            }

		    var indexCurrentTarget = awarenessCurrentState.GetIndexByState(awarenessCurrentState.CurrentState.Id);
		    var indexTargetState = awarenessCurrentState.GetIndexByState(StateId);
		    // Compares positions in the state order, not state ids; an equal position passes.
		    return indexCurrentTarget >= indexTargetState;
		}
	}
}
