/*
 * Builds push-based message dispatchers from the synchronization context, communication layer and
 * logger given at construction. Each Create call returns a new dispatcher that registers itself as
 * a listener, so each one must be disposed to stop it receiving messages.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;
using TeltaTro.ChatAndFriends.Client;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class PushedMessageDispatcherFactory : IMessageDispatcherFactory
    {
        private readonly ISynchronizationContext mSynchronizationContext;

        private readonly IChatAndFriendsCommunication mChatAndFriendsCommunication;

        private readonly ILogger mLogger;

        public PushedMessageDispatcherFactory(ISynchronizationContext synchronizationContext,
                                              IChatAndFriendsCommunication chatAndFriendsCommunication,
                                              ILogger logger)
        {
            mSynchronizationContext = synchronizationContext;
            mChatAndFriendsCommunication = chatAndFriendsCommunication;
            mLogger = logger;
        }

        /// <summary>
        /// pollingRequest is accepted to fit the factory interface but is never called; messages
        /// reach the dispatcher through pushes instead.
        /// </summary>
        public IMessageDispatcher Create(Func<IPromise<IEnumerable<Message>>> pollingRequest)
        {
            return new PushedMessageDispatcher(mSynchronizationContext, mChatAndFriendsCommunication, mLogger);
        }
    }
}
