using System.Collections.Generic;

namespace Dalvevio.Events {
    /// <summary>
    /// Base of every class that publishes events. It publishes to the event systems it is
    /// registered with; while it is registered with none, published events reach nobody.
    /// </summary>
    public abstract class AnEventPublisher : IEventSystemInterest {
        #region Fields

        private readonly List<EventSystem> mEventSystems = new List<EventSystem>();

        #endregion

        #region Registration

        internal void Attach(EventSystem eventSystem) {
            if (!mEventSystems.Contains(eventSystem)) {
                mEventSystems.Add(eventSystem);
            }
        }

        internal void Detach(EventSystem eventSystem) {
            mEventSystems.Remove(eventSystem);
        }

        #endregion

        #region Events

        /// <summary>
        /// Delivers the event to the listeners of its runtime type before returning.
        /// </summary>
        protected void Publish<T>(T eventData) where T : IEvent {
            foreach (var eventSystem in mEventSystems.ToArray()) {
                eventSystem.Dispatch(eventData);
            }
        }

        /// <summary>
        /// Delivers the event once the event that is being delivered right now has reached all its
        /// listeners; when no event is being delivered, it is delivered at once.
        /// </summary>
        protected void LatePublish<T>(T eventData) where T : IEvent {
            foreach (var eventSystem in mEventSystems.ToArray()) {
                eventSystem.DispatchLate(eventData);
            }
        }

        #endregion
    }
}
