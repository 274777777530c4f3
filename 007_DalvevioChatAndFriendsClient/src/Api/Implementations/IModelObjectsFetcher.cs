/*
 * Declares asynchronous lookups that deliver friends, groups, channel descriptions, channel
 * participants and group members, each as a promise of an enumerable.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    internal interface IModelObjectsFetcher
    {
        IPromise<IEnumerable<IFriend>> GetFriends();
        IPromise<IEnumerable<IGroup>> GetGroups();
        IPromise<IEnumerable<IChannelDescription>> GetChannelDescriptions();
        /// <summary>
        /// Participants are looked up by a string channel id, while group members below use an
        /// integer group id.
        /// </summary>
        IPromise<IEnumerable<IUser>> GetParticipants(string channelId);
        IPromise<IEnumerable<IUser>> GetGroupMembers(int groupId);
    }
}
