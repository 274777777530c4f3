/*
 * Receivers register and unregister a handler per message type T, which must be a reference type,
 * and senders pass a T to SendMessage.
 */
using System;

namespace RENSAREN.UnityCommons.Messaging
{
    public interface IMessagingSystem
    {
        void Register<T>(Action<T> receiverMethod)
            where T : class;

        void Unregister<T>(Action<T> receiverMethod)
            where T : class;

        void SendMessage<T>(T message)
            where T : class;
    }
}
