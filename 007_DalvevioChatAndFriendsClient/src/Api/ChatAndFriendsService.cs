/*
 * Entry point of the client: it builds the shared services once, then opens sessions from a
 * session hash and sends session errors to one list of subscribers. Connect creates a context for
 * each session and routes that session's web errors into mOnErrors. It then connects, and starts
 * message polling only after the connection promise continues. The promise it returns yields the
 * session itself.
 */
using System;
using System.Net;
using Dalvevio.ChatAndFriends.Client.Api.Connectivity;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    public sealed class ChatAndFriendsService : IChatAndFriendsService
    {
        private readonly StaticServices mServices;
        /// <summary>
        /// Shared by every session this instance connects; SubscribeForErrors adds listeners here,
        /// and each session's error provider invokes it.
        /// </summary>
        private readonly IAotCompatibleAction<WebException> mOnErrors;

        public ChatAndFriendsService(ChatAndFriendsArgs args)
        {
            if (args == null)
                throw new ArgumentNullException("args");

            mServices = args.Create();
            mOnErrors = new AotCompatibleAction<WebException>();
        }
        public ChatAndFriendsService(ChatAndFriendsMessagingArgs args)
        {
            if (args == null)
                throw new ArgumentNullException("args");

            mServices = args.Create();
            mOnErrors = new AotCompatibleAction<WebException>();
        }

        /// <summary>
        /// Takes prebuilt services and an error action directly, with no null checks.
        /// </summary>
        internal ChatAndFriendsService(StaticServices services, IAotCompatibleAction<WebException> onErrors)
        {
            mServices = services;
            mOnErrors = onErrors;
        }

        public IPromise<ISession> Connect(Guid sessionHash)
        {
            var sessionContext = mServices.SessionContextFactory.Create(sessionHash);
            // The handle is kept on the session context rather than returned to the caller.
            sessionContext.SubscribeForErrorsHandler = sessionContext.WebServices.ErrorProvider.SubscribeForErrors(x=> mOnErrors.Invoke(x));
            return sessionContext
                .Connector
                .Connect()
                .Then(p => sessionContext.Dispatcher.StartPolling())
                .ForwardTo(context => sessionContext.Session);
        }
        
        public IDisposable SubscribeForErrors(Action<WebException> onException)
        {
            return mOnErrors.Subscribe(onException);
        }
    }
}
