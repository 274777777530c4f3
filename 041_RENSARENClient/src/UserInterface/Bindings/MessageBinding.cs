/*
 * Ties a message handler to the binding's lifetime: Initialize registers it with the mission
 * messaging, and Dispose unregisters the same delegate.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.UserInterface.Bindings
{
    public class MessageBinding<TMessage> : IBinding where TMessage : class
    {
        /// <summary>
        /// Stored so Unregister receives exactly the delegate that was registered.
        /// </summary>
        private readonly Action<TMessage> mHandler;

        public MessageBinding(Action<TMessage> handler)
        {
            mHandler = handler;
        }

        public void Dispose()
        {
            MissionInstance.Messaging.Unregister(mHandler);
        }

        public void Initialize()
        {
            MissionInstance.Messaging.Register(mHandler);
        }
    }
}
