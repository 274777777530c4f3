using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dalvevio.Events {
    /// <summary>
    /// Base of listeners that receive every published event, whatever its type. Listen is called
    /// with T bound to the event's runtime type.
    /// </summary>
    public abstract class AnEventListener : IEventListener {
        #region Fields

        private static readonly Dictionary<Type, Action<AnEventListener, IEvent>> sForwarders =
            new Dictionary<Type, Action<AnEventListener, IEvent>>();

        private static readonly MethodInfo sCreateForwarder =
            typeof(AnEventListener).GetMethod("CreateForwarder", BindingFlags.NonPublic | BindingFlags.Static);

        #endregion

        #region Events

        protected abstract void Listen<T>(T eventData) where T : IEvent;

        internal void Receive(IEvent eventData) {
            Action<AnEventListener, IEvent> forwarder;
            var eventType = eventData.GetType();
            lock (sForwarders) {
                if (!sForwarders.TryGetValue(eventType, out forwarder)) {
                    // The generic method is closed once per event type and then reused.
                    forwarder = (Action<AnEventListener, IEvent>)sCreateForwarder.MakeGenericMethod(eventType).Invoke(null, null);
                    sForwarders[eventType] = forwarder;
                }
            }
            forwarder(this, eventData);
        }

        private static Action<AnEventListener, IEvent> CreateForwarder<T>() where T : IEvent {
            return (listener, eventData) => listener.Listen((T)eventData);
        }

        #endregion
    }
}
