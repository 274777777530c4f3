using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Messaging
{
    internal interface IMessageDispatcher : IDisposable
    {
        /// <summary>
        /// Unsubscribe by disposing the returned handle; the handler must not be null.
        /// </summary>
        IDisposable Subscribe<TMessage>([NotNull]Action<TMessage> handler) where TMessage : Message;
        /// <summary>
        /// Polling runs only between StartPolling and StopPolling.
        /// </summary>
        void StopPolling();
        void StartPolling();
    }

    internal interface IMessageDispatcherFactory
    {
        /// <summary>
        ///     Creates a new message dispatcher pointing to a specific session.
        /// </summary>
        /// <param name="pollingRequest"> This function will be used to perform polling requests to the server. </param>
        IMessageDispatcher Create([NotNull] Func<IPromise<IEnumerable<Message>>> pollingRequest);
    }

    /// <summary>
    /// Accepts messages pushed into the dispatch path one at a time.
    /// </summary>
    internal interface IMessageSink
    {
        void OnNewMessage(Message message);
    }
}
