/*
 * Trigger that activates its effect when Timeline.FireEvent receives a tag equal to Event.
 */
using Dalvevio.Unity.Timelines.Interfaces.Triggers;

namespace Dalvevio.Unity.Timelines.Triggers {
    public class EventReachedTrigger: ATimelineTrigger, IEventReachedTrigger {
        /// <summary>
        /// Public field, so Unity serializes it and it can be set in the Inspector.
        /// </summary>
        public string Event;

        public override void Accept(ITimelineTriggerVisitor visitor) {
            visitor.Visit(this);
        }

        string IEventReachedTrigger.Event {
            get {
                return Event;
            }
        }

        public override string ToString() {
            return string.Format("(EventReachedTrigger, event: {0}, gameObjectName: {1})", Event, name);
        }
    }
}
