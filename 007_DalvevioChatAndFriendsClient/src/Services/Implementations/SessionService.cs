/*
 * Wraps three session endpoints of the REST client, each addressed by a relative URI. Connect
 * posts the session hash and yields the response body. Disconnect posts with no arguments.
 * LoadMessages gets a message bag and yields its messages.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    /// <summary>
    /// Implements service for connecting to a session and receiving messages from the server
    /// </summary>
    internal sealed class SessionService : ISessionService
    {
        public IAsyncSafeRestClient AsyncSafeRestClient { get; private set; }

        internal SessionService(IAsyncSafeRestClient asyncSafeRestClient)
        {
            AsyncSafeRestClient = asyncSafeRestClient;
        }

        /// <summary>
        /// Callers receive only the Body of the response, not the wrapper returned by SafePost.
        /// </summary>
        public IPromise<ConnectResponse> Connect(Guid sessionHash)
        {
            return
                AsyncSafeRestClient.SafePost<ConnectArgs, ConnectResponse>(new Uri("session/connect", UriKind.Relative),
                    new ConnectArgs {SessionHash = sessionHash}).ForwardTo(new Promise<ConnectResponse>(false), x => x.Body);
        }

        public IPromise<Nothing> Disconnect()
        {
            return AsyncSafeRestClient.SafePost(new Uri("session/disconnect", UriKind.Relative));
        }

        public IPromise<IEnumerable<Message>> LoadMessages()
        {
            // Yields the bag's Messages, so callers never handle the JsonSerializableMessageBag
            // wrapper itself.
            return
                AsyncSafeRestClient.SafeGet<JsonSerializableMessageBag>(new Uri("session/messages", UriKind.Relative)).ForwardTo(
                    new Promise<IEnumerable<Message>>(), p => p.Body.Messages);
        }
    }
}
