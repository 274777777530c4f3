/*
 * Client surface for request/response messaging and server events; ProcessEvents must be called
 * repeatedly for responses, events and connection state to arrive.
 */
using System;
using TeltaTro.Common.ServiceCommunication;

namespace TeltaTro.Client
{
    public interface ITeltaTroClient
    {
        bool Connected { get; }
        void ProcessEvents();
        IDisposable SendEnvelope<TResult>(ISerializableMessage message, Action<TResult> onResult, Action<Exception> onException)
            where TResult : ISerializableMessage;
        void Disconnect();
        void RegisterEvent<T>(Action<T> handler) where T : ISerializableMessage;
    }
}
