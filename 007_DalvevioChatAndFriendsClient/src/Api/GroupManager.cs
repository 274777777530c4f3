/*
 * Builds the local object for a group the server reported, from its data and an already created
 * channel. The result is registered in the session's groups cache before it is returned.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    internal sealed class GroupManager : IGroupManager
    {
        [NotNull]
        private readonly SessionContext mSessionContext;

        public GroupManager([NotNull] SessionContext sessionContext)
        {
            mSessionContext = sessionContext;
        }

        [CanBeNull]
        public IGroup CreateLocalObject([NotNull] GroupData groupData, [NotNull] IChannel channel)
        {
            var groupDescription = mSessionContext.Factory.GetOrCreateGroupDescription(groupData);
            var group = mSessionContext.Factory.GetOrCreateGroup(groupDescription, channel);
            // The group goes into the cache on every call, including when the factory hands back
            // an object it already held.
            mSessionContext.GroupsCache.Add(group);
            return group;
        }
    }
}
