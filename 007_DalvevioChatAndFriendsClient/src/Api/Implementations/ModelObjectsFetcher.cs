/*
 * Loads friends, groups, group members, channel participants and channel descriptions from the web
 * services and turns the returned data into model objects. Each method starts a service call and
 * uses ForwardTo to map the result array through the session's Factory, Session or ChannelManager,
 * so callers get a promise of model objects rather than raw data. The mapping uses LINQ Select, so
 * each resulting sequence is lazy and every enumeration calls the factory again. With the caching
 * factory, those repeated calls return the same instances for the same account or group.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations {
    internal sealed class ModelObjectsFetcher : IModelObjectsFetcher
    {
        private readonly SessionContext mSessionContext;

        public ModelObjectsFetcher(SessionContext sessionContext) {
            mSessionContext = sessionContext;
        }

        #region IModelObjectsFetcher Members

        /// <summary>
        /// Asks for the friends of the session's own AccountId.
        /// </summary>
        public IPromise<IEnumerable<IFriend>> GetFriends() {
            IPromise<UserData[]> callInProgress = mSessionContext.WebServices.Friendship.GetFriendsOf(mSessionContext.AccountId);
            return callInProgress.ForwardTo(x => x.Select(GetOrCreateFriend));
        }

        private IFriend GetOrCreateFriend(UserData userData) {
            return mSessionContext.Factory.GetOrCreateFriend(userData);
        }

        public IPromise<IEnumerable<IGroup>> GetGroups() {
            IGroupsService webServicesGroups = mSessionContext.WebServices.Groups;
            IPromise<GroupData[]> getGroupsInvocation = webServicesGroups.GetGroups();
            
            // Each group's description comes from the factory and its channel from
            // ChannelManager.CreateLocalObject with the group's ChannelName; both are then passed
            // to GetOrCreateGroup.
            return getGroupsInvocation.ForwardTo(x => x
                .Select((GroupData groupData) =>
                    mSessionContext.Factory.GetOrCreateGroup(
                        mSessionContext.Factory.GetOrCreateGroupDescription(groupData),
                        mSessionContext.ChannelManager.CreateLocalObject(groupData.ChannelName))));
        }

        public IPromise<IEnumerable<IUser>> GetGroupMembers(int groupId) {
            IGroupsService webServicesGroups = mSessionContext.WebServices.Groups;
            IPromise<Guid[]> getMembersInvocation = webServicesGroups.GetGroupMembers(groupId);
            
            // The service returns only account Guids, and each one is resolved to a user through
            // Session.GetUser when the sequence is enumerated.
            return getMembersInvocation.ForwardTo(
                forAll =>
                forAll.Select(accountId => mSessionContext.Session.GetUser(accountId))
                );
        }

        public IPromise<IEnumerable<IUser>> GetParticipants(string channelId) {
            IChannelsService channels = mSessionContext.WebServices.Channels;
            IPromise<UserData[]> participantsList = channels.GetParticipants(channelId);
            return participantsList.ForwardTo(x => x
                .Select(userData => mSessionContext.Factory.GetOrCreateUser(userData)));
        }

        public IPromise<IEnumerable<IChannelDescription>> GetChannelDescriptions() {
            IPromise<string[]> channels = mSessionContext.WebServices.Channels.GetChannels("*");
            return channels.ForwardTo((string[] x) => x
                .Select(channelId => mSessionContext.Factory.GetOrCreateChannelDescription(channelId)));
        }
        #endregion
    }
}
