/*
 * Thin publisher built on AnEventPublisher. The constructor registers it with the given event
 * system and Dispose unregisters it, so it stays registered until it is disposed. PublishEvent and
 * LatePublishEvent forward any IEvent to the base class's Publish and LatePublish, unchanged.
 */
using System;
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Client wrapper to publish the events
    /// </summary>
    public class EventPublisher : AnEventPublisher, IDisposable {
        #region Fields

        private readonly IEventSystem mEventSystem;

        #endregion

        #region Constructors

        public EventPublisher(IEventSystem eventSystem) {
            mEventSystem = eventSystem;
            mEventSystem.Register(this);
        }

        #endregion

        #region General Methods

        public void Dispose() {
            mEventSystem.Unregister(this);
        }

        #endregion

        #region Events

        public void PublishEvent<T>(T @event) where T : IEvent {
            Publish(@event);
        }

        public void LatePublishEvent<T>(T @event) where T : IEvent {
            LatePublish(@event);
        }

        #endregion
    }
}
