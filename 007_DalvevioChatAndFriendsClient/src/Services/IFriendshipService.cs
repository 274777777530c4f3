/*
 * Declares promise-based friendship operations keyed by Guid ids: listing a user's friends, adding
 * and removing a friendship between two users, and importing friends from Facebook.
 */
using System;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IFriendshipService
    {
        IPromise<UserData[]> GetFriendsOf(Guid accountId);

        IPromise<UserData> AddFriend(Guid fromUserId, Guid toUserId);

        IPromise<Nothing> RemoveFriend(Guid fromUserId, Guid toUserId);

        IPromise<ImportFriendsFromFacebookResult> ImportFromFacebook();
    }
}
