/*
 * Converts user and group objects from the TeltaTro client DTOs into UserData and GroupData,
 * either one at a time or as arrays. The collection overloads map each item through the
 * single-item overload and materialize the result at once, so later changes to the source sequence
 * are not reflected in the array.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal static class UserExtensions
    {
        /// <summary>
        /// A null sequence throws from Select, and a null element fails inside the single-item
        /// Convert.
        /// </summary>
        public static UserData[] Convert(this IEnumerable<TeltaTro.ChatAndFriends.Client.DTOs.User> users)
        {
            return users.Select(Convert).ToArray();
        }

        /// <summary>
        /// Copies only AccountId, IsOnline and FriendshipOrigin; any other fields of the user are
        /// not carried over.
        /// </summary>
        public static UserData Convert(this TeltaTro.ChatAndFriends.Client.DTOs.User user)
        {
            return
                new UserData
                {
                    AccountId = user.AccountId,
                    IsOnline = user.IsOnline,
                    FriendshipOrigin = user.FriendshipOrigin
                };
        }

        public static GroupData[] Convert(this IEnumerable<TeltaTro.ChatAndFriends.Client.DTOs.Group> groups)
        {
            return groups.Select(Convert).ToArray();
        }

        public static GroupData Convert(this TeltaTro.ChatAndFriends.Client.DTOs.Group group)
        {
            // Members are reduced to their account ids in source order, so GroupData holds ids
            // rather than user objects.
            return
                new GroupData
                {
                    Capacity = group.Capacity,
                    GroupName = group.GroupName,
                    IsPersistent = group.IsPersistent,
                    ChannelName = group.ChannelName,
                    Id = group.Id,
                    Members = group.Members.Select(m => m.AccountId).ToArray()
                };
        }
    }
}
