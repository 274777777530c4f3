/*
 * Receives pushed messages from the chat communication layer, deserializes each JSON payload into
 * a Message subclass and passes it to the handlers subscribed for that exact runtime type. The
 * dispatcher registers itself as a listener when it is constructed and unregisters in Dispose.
 * Subscriptions are stored per type in one dictionary, and a lock on that dictionary guards every
 * access to it. Dispatch copies the handler list under the lock and then posts each call to the
 * synchronization context, so handlers run there rather than on the thread that received the push.
 * The polling methods do nothing, because messages arrive by push.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.Core.Compatibility.Threading;
using JsonFx.Json;
using TeltaTro.ChatAndFriends.Client;
using TeltaTro.ChatAndFriends.Client.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class PushedMessageDispatcher : IMessageDispatcher, IDisposable, IMessageSink, IChatAndFriendsEventListener
    {
        private readonly ISynchronizationContext mSynchronizationContext;
        private readonly IChatAndFriendsCommunication mChatAndFriendsCommunication;
        private readonly ILogger mLogger;

        /// <summary>
        /// Handler lists are keyed by message type; Get supplies a fresh empty list the first time
        /// a type is requested.
        /// </summary>
        private readonly ICachingDictionary<Type, IList<Action<Message>>> mHandlers =
            new CachingDictionary<Type, IList<Action<Message>>>(t => new List<Action<Message>>());

        /// <summary>
        /// $type is the type hint the reader uses to pick the concrete class, which lets OnMessage
        /// cast the result to Message.
        /// </summary>
        private readonly JsonFxSerializer mJsonFxSerializer =
            new JsonFxSerializer(false) {ReaderSettings = {TypeHintName = "$type"}};

        public PushedMessageDispatcher(ISynchronizationContext synchronizationContext,
                                       IChatAndFriendsCommunication chatAndFriendsCommunication,
                                       ILogger logger)
        {
            mSynchronizationContext = synchronizationContext;
            mChatAndFriendsCommunication = chatAndFriendsCommunication;
            mLogger = logger;
            // Registration happens in the constructor, so pushes can arrive before any Subscribe
            // call; messages of a type nobody has subscribed to are only logged.
            mChatAndFriendsCommunication.RegisterListener(this);
        }

        public void Dispose()
        {
            mChatAndFriendsCommunication.UnregisterListener(this);
        }

        /// <summary>
        /// Matching is by exact runtime type, because dispatch looks up message.GetType(); a
        /// handler for a base type receives nothing for subclasses.
        /// </summary>
        public IDisposable Subscribe<TMessage>(Action<TMessage> handler) where TMessage : Message
        {
            Action<Message> wrappedHandler = m => handler((TMessage) m);
            IList<Action<Message>> combinedHandlers;
            lock (mHandlers)
            {
                combinedHandlers = mHandlers.Get(typeof (TMessage));
                combinedHandlers.Add(wrappedHandler);
            }
            // Disposing the returned object removes only this wrapper; the type's list stays in
            // the dictionary even once it is empty.
            return new AutoDisposable(() => { lock (mHandlers) combinedHandlers.Remove(wrappedHandler); });
        }

        public void OnNewMessage(Message message)
        {
            Action<Message>[] handlers;
            lock (mHandlers)
            {
                IList<Action<Message>> registered;
                // A type whose handlers have all been removed still has an empty list, so it
                // passes this check without a warning and posts nothing.
                if (!mHandlers.TryGetValue(message.GetType(), out registered))
                {
                    mLogger.Warning("No handlers registered for message type {0}", message.GetType().Name);
                    return;
                }
                // Copying under the lock lets handlers subscribe or unsubscribe while posts are
                // pending without changing this dispatch; a handler removed after the copy can
                // still run once.
                handlers = new Action<Message>[registered.Count];
                registered.CopyTo(handlers, 0);
            }

            foreach (Action<Message> handler in handlers)
            {
                // A local copy per iteration gives each posted lambda its own handler instead of a
                // shared loop variable.
                Action<Message> handlerInClosure = handler;
                mSynchronizationContext.Post(() => handlerInClosure(message));
            }
        }

        public void OnMessage(MessageEventParameters parameters)
        {
            mLogger.Info("Dispatching message {0}", parameters.Type);

            try
            {
                // The payload's type hint decides the class, and a payload that does not
                // deserialize to a Message fails the cast and ends in the catch below.
                var message = (Message) mJsonFxSerializer.Deserialize<object>(parameters.Payload);
                OnNewMessage(message);
            }
            catch (Exception exception)
            {
                // Exceptions from handlers do not reach this catch, since handlers run only when
                // the context executes the posts.
                mLogger.Error("Failed to deserialize message\n{0}\n\n{1}", parameters.Payload, exception);
            }
        }

        public void StopPolling()
        {
        }

        public void StartPolling()
        {
        }
    }
}
