/*
 * Extends the single-ID status value filter with a condition on the modification's original delta.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event

{
    public class StatusValueOriginalDeltaChangedEventParameterContext : StatusValueChangedEventParameterContext
    {
        public StatusValueTriggerCondition Condition { get; set; }

        public override bool IsValid(StatusValueChangedEvent eventData, EventTriggerComponent<StatusValueChangedEvent> triggerComponent)
        {
            // The base ID check short-circuits, so Condition is read only when the ID matches, and
            // it must be set by then. OriginalDelta is cast to int for the comparison.
            return base.IsValid(eventData, triggerComponent)
                && Condition.CompareWith((int)eventData.StatusValueModification.OriginalDelta);
        }
    }
}
