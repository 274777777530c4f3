/*
 * Describes a group: its id, names, persistence flag, capacity and an observable list of
 * participants. The participant cache starts from the members in the group data. Dispatcher
 * subscriptions then keep it current as invitations are accepted and members leave or are kicked.
 * Each subscription checks the message's group id against this description's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Collections;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    internal sealed class GroupDescription : IGroupDescription
    {
        private readonly ICachingObservableEnumerable<IUser> mParticipantsCache;
        public IObservableEnumerable<IUser> Participants { get { return mParticipantsCache; } }

        public int Id { get; private set; }
        public string GroupName { get; private set; }
        public string ChannelName { get; private set; }
        public bool IsPersistent { get; private set; }
        public int Capacity { get; private set; }

        /// <summary>
        /// Holds the handles of the three dispatcher subscriptions made while building the
        /// participant cache.
        /// </summary>
        private readonly List<IDisposable> mDisposables = new List<IDisposable>();

        /// <summary>
        /// Scalar fields are copied before the cache is built, because the subscription handlers
        /// compare against Id.
        /// </summary>
        internal GroupDescription(GroupData groupData, SessionContext sessionContext)
        {
            Capacity = groupData.Capacity;
            GroupName = groupData.GroupName;
            Id = groupData.Id;
            ChannelName = groupData.ChannelName;
            IsPersistent = groupData.IsPersistent;
            mParticipantsCache = InitializeParticipantsCache(groupData, sessionContext);
            // Refresh runs once the cache has been stored in the field.
            mParticipantsCache.Refresh();
        }

        /// <summary>
        /// The first argument supplies the initial items; the second is a function that fetches the
        /// members of this group id from the model objects fetcher.
        /// </summary>
        private ICachingObservableEnumerable<IUser> InitializeParticipantsCache(GroupData groupData, SessionContext sessionContext)
        {
            // Select is deferred, so GetUser runs for each member account only when the sequence
            // is enumerated.
            var itemsInitializer = groupData.Members.Select(sessionContext.Session.GetUser);

            var cachingObservableEnumerable = sessionContext.Services.ObservableEnumerableFactory.CreateCaching(

                itemsInitializer,

                () => sessionContext.ModelObjectsFetcher.GetGroupMembers(groupData.Id));

            // A newly accepted invitee is looked up through the session by account id and added to
            // the participants.
            mDisposables.Add(sessionContext.Dispatcher.Subscribe<GroupInvitationAcceptedMessage>(m =>
            {
                if (m.Group.Id == Id)
                    mParticipantsCache.Add(new[] { sessionContext.Session.GetUser(m.Invitee.AccountId) });
            }));

            mDisposables.Add(sessionContext.Dispatcher.Subscribe<GroupMemberLeftMessage>(m =>
            {
                // Leaving and kicked members are removed by account id, so every cached entry with
                // that id goes.
                if (m.Group.Id == Id)
                    mParticipantsCache.Remove(x => x.AccountId == m.PlayerWhoLeftGroup);
            }));

            mDisposables.Add(sessionContext.Dispatcher.Subscribe<GroupMemberKickedMessage>(m =>
            {
                if (m.Group.Id == Id)
                    mParticipantsCache.Remove(x => x.AccountId == m.PlayerWhoWasKicked);
            }));

            return cachingObservableEnumerable;
        }
    }
}
