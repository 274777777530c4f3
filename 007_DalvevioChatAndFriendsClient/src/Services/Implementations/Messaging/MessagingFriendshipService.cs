/*
 * Sends friendship calls over the chat-and-friends communication channel and returns them as
 * promises. Each method builds a request from its arguments and passes two things to the shared
 * error wrapper: a delegate that makes the call later, and, where there is a result, a converter
 * from the reply to the client type. The Facebook import sends nothing and resolves on the spot.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Promises;
using TeltaTro.ChatAndFriends.Client;
using TeltaTro.ChatAndFriends.Client.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class MessagingFriendshipService : IFriendshipService
    {
        private readonly IChatAndFriendsCommunication mCommunication;
        private readonly IPromiseErrorWrapper mPromiseErrorWrapper;

        public MessagingFriendshipService(IChatAndFriendsCommunication communication, IPromiseErrorWrapper promiseErrorWrapper)
        {
            mCommunication = communication;
            mPromiseErrorWrapper = promiseErrorWrapper;
        }

        public IPromise<UserData[]> GetFriendsOf(Guid accountId)
        {
            var request = new ListFriendsRequest
                          {
                              AccountId = accountId
                          };
            // The request is built before the delegate so the deferred call only captures it;
            // Convert maps the reply's friend list to UserData[].
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.ListFriends(request), r => r.Friends.Convert());
        }

        public IPromise<UserData> AddFriend(Guid fromUserId, Guid toUserId)
        {
            var request = new AddFriendRequest
                          {
                              FriendAccountId = toUserId,
                          };
            // Only toUserId reaches the request, as FriendAccountId; the reply's single Friend is
            // converted to the returned UserData.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.AddFriend(request), r => r.Friend.Convert());
        }

        public IPromise<Nothing> RemoveFriend(Guid fromUserId, Guid toUserId)
        {
            var request = new RemoveFriendRequest
                          {
                              FriendAccountId = toUserId
                          };
            // Without a converter the wrapper yields a Nothing promise, so callers learn only
            // whether removal completed.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.RemoveFriend(request));
        }

        /// <summary>
        /// The messaging service has no operation for a Facebook import, so nothing is sent and the
        /// answer is the Error code at once.
        /// </summary>
        public IPromise<ImportFriendsFromFacebookResult> ImportFromFacebook()
        {
            return new Promise<ImportFriendsFromFacebookResult>().Set(new ImportFriendsFromFacebookResult { Code = ImportFriendsFromFacebookCode.Error });
        }
    }
}
