/*
 * Constructs new model objects for the session with no caching: each call builds a fresh channel,
 * description, friend, user, group or invitation tied to the shared SessionContext. It serves as
 * the inner factory that the caching layer calls on a miss, so the GetOrCreate methods here only
 * create.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated {
    internal sealed class SessionBoundObjectsFactory : ISessionBoundObjectsCachingFactory {
        public SessionContext SessionContext { get; private set; }
        private readonly IGroupDataSerializer mGroupDataSerializer;

        public SessionBoundObjectsFactory([NotNull] SessionContext sessionContext, [NotNull] IGroupDataSerializer groupDataSerializer) {
            SessionContext = sessionContext;
            mGroupDataSerializer = groupDataSerializer;
        }

        #region ISessionBoundObjectsCachingFactory Members

        public IChannel GetOrCreateChannel(IChannelDescription description) {
            return new Channel(description, SessionContext);
        }

        public IChannelDescription GetOrCreateChannelDescription(string name) {
            return new ChannelDescription(name, SessionContext);
        }

        public IFriend GetOrCreateFriend(UserData friendUserData) {
            return new Friend(friendUserData, SessionContext);
        }

        public IUser GetOrCreateUser(UserData userData) {
            return new User(userData, SessionContext);
        }

        /// <summary>
        /// Each group gets its own GroupDataCachingService with a new empty dictionary. It shares
        /// this factory's serializer and the session's GroupData web service.
        /// </summary>
        public IGroup GetOrCreateGroup(IGroupDescription groupDescription, IChannel channel) {
            var cache = new GroupDataCachingService(SessionContext.WebServices.GroupData, groupDescription, mGroupDataSerializer, new Dictionary<string, object>());
            return new Group(groupDescription, channel, SessionContext, mGroupDataSerializer, cache);
        }

        public IGroupDescription GetOrCreateGroupDescription(GroupData groupData) {
            return new GroupDescription(groupData, SessionContext);
        }

        /// <summary>
        /// The group description and inviter come from this class's own methods, so they are new
        /// instances. GroupData is copied into a dictionary using AotCompatibleComparer before it
        /// is deserialized, and ToDictionary throws if the same key appears twice.
        /// </summary>
        public IInvitation GetOrCreateInvitation(InvitationData invitationData) {
            return new Invitation {
                Id = invitationData.Id,
                SessionContext = SessionContext,
                GroupDescription = GetOrCreateGroupDescription(invitationData.Group),
                Inviter = GetOrCreateUser(invitationData.Inviter),
                Timestamp = invitationData.InvitationTime,
                GroupData = mGroupDataSerializer.Deserialize(invitationData.GroupData.ToDictionary(x => x.Key, x => x.Value, new AotCompatibleComparer<string>())),
            };
        }
        #endregion
    }
}
