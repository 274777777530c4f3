/*
 * Serves channel operations over a messaging communication object instead of REST. Each method
 * fills a request DTO with the channel name and runs the matching communication call through the
 * promise error wrapper. Where a reply carries data, a selector maps it to the result type; Send
 * and Leave return Nothing once the call completes.
 */
using System;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using TeltaTro.ChatAndFriends.Client;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using TeltaTro.ChatAndFriends.Client.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    sealed class MessagingChannelService : IChannelsService
    {
        private readonly IChatAndFriendsCommunication mCommunication;
        private readonly IPromiseErrorWrapper mPromiseErrorWrapper;

        public MessagingChannelService(IChatAndFriendsCommunication communication, IPromiseErrorWrapper promiseErrorWrapper)
        {
            mCommunication = communication;
            this.mPromiseErrorWrapper = promiseErrorWrapper;
        }

        public IPromise<string[]> GetChannels(string pattern)
        {
            throw new NotSupportedException();
        }

        public IPromise<JoinResult> Join(string channelId)
        {
            var request = new JoinChannelRequest { ChannelName = channelId };
            // Any successful reply is mapped to Ok; the reply content is not read.
            return this.mPromiseErrorWrapper.WrapSafe(() => mCommunication.JoinChannel(request),
                                                      _ => new JoinResult(JoinResultCode.Ok));
        }

        public IPromise<UserData[]> GetParticipants(string channelId)
        {
            var request = new GetChannelParticipantsRequest {ChannelName = channelId};
            // Each wire participant is converted to UserData through the Convert extension, so
            // callers get the same element type the REST friendship service returns.
            return this.mPromiseErrorWrapper.WrapSafe(() => mCommunication.GetChannelParticipants(request),
                                                      r => r.Participants.Convert());
        }

        public IPromise<Nothing> Send(string channelId, TextMessage message)
        {
            // Only Text, SenderLocalTime and SenderUtcTime are copied into the request.
            var request = new SendMessageToChannelRequest { ChannelName = channelId, TextMessage = message.Text, SenderLocalTime = message.SenderLocalTime, SenderUtcTime = message.SenderUtcTime};
            // The call is passed as a lambda, so the wrapper, not this method, invokes it.
            return this.mPromiseErrorWrapper.WrapSafe(() => mCommunication.SendMessageToChannel(request));
        }

        public IPromise<Nothing> Leave(string channelId)
        {
            var request = new LeaveChannelRequest { ChannelName = channelId };
            return this.mPromiseErrorWrapper.WrapSafe(() => mCommunication.LeaveChannel(request));
        }
    }
}
