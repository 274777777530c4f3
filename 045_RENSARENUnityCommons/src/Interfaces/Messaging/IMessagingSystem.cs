/*
 * Registers and unregisters receivers by message type T, and sends messages of that type; T must
 * be a reference type.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Messaging
{
    public interface IMessagingSystem
    {
        void Register<T>(Action<T> receiverMethod) where T : class;
        
        void Unregister<T>(Action<T> receiverMethod) where T : class;

        void SendMessage<T>(T message) where T : class;
    }
}
