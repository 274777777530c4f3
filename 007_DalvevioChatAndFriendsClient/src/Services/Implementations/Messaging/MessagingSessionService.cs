/*
 * Opens and closes a chat-and-friends session over the communication channel and answers message
 * loads with nothing. Connect sends the account system's session Guid and maps the reply to the
 * interface ConnectResponse. The alias at the top picks that interface type over the channel's
 * type of the same name. Disconnect hands a request to the shared promise error wrapper and
 * returns the result as a Nothing promise.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Promises;
using TeltaTro.ChatAndFriends.Client;
using TeltaTro.ChatAndFriends.Client.DTOs;
using ConnectResponse = Dalvevio.ChatAndFriends.Interfaces.DTOs.ConnectResponse;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class MessagingSessionService : ISessionService
    {
        private readonly IChatAndFriendsCommunication mChatAndFriendsCommunication;
        private readonly IPromiseErrorWrapper mPromiseErrorWrapper;

        public MessagingSessionService(IChatAndFriendsCommunication chatAndFriendsCommunication, IPromiseErrorWrapper promiseErrorWrapper)
        {
            mChatAndFriendsCommunication = chatAndFriendsCommunication;
            mPromiseErrorWrapper = promiseErrorWrapper;
        }

        public IPromise<ConnectResponse> Connect(Guid sessionHash)
        {
            var connectRequest = new ConnectRequest()
                                 {
                                     AccountSystemSession = sessionHash
                                 };
            // The session hash goes out as AccountSystemSession; TransformSuccessfulResponse runs
            // on the reply.
            return mPromiseErrorWrapper.WrapSafe(() => mChatAndFriendsCommunication.Connect(connectRequest), TransformSuccessfulResponse);
        }

        /// <summary>
        /// The parameter is written with its full name because the ConnectResponse alias points at
        /// the interface type. The reply's IdentityHash becomes AccountId.
        /// </summary>
        private ConnectResponse TransformSuccessfulResponse(TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse response)
        {
            return new ConnectResponse
                   {
                       AccountId = response.IdentityHash,
                       CreatedAt = DateTime.UtcNow
                   };
        }

        public IPromise<Nothing> Disconnect()
        {
            // Disconnect carries no session id; an empty request is sent.
            return mPromiseErrorWrapper.WrapSafe(() => mChatAndFriendsCommunication.Disconnect(new DisconnectRequest()));
        }

        /// <summary>
        /// The messaging service pushes its messages to the PushedMessageDispatcher, so there is
        /// never a queue to pull: the answer is an empty batch at once.
        /// </summary>
        public IPromise<IEnumerable<Message>> LoadMessages()
        {
            return new Promise<IEnumerable<Message>>().Set(new Message[0]);
        }
    }
}
