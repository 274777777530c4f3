/*
 * Wraps another session-bound factory so that each channel, channel description, group, group
 * description, friend and user is built once and then returned from a cache. Each cache is a
 * CachingDictionary whose creator delegate calls the inner factory, so the inner factory runs only
 * on a miss. Friends and users are keyed by AccountId and group descriptions by group Id, so fresh
 * server data maps onto the existing object. For friends and users, that existing object is then
 * updated in place. Invitations are not cached and go straight to the inner factory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using NotNullAttribute = Dalvevio.Core.Compatibility.Annotations.ReSharper.NotNullAttribute;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated {
    internal sealed class SessionBoundObjectsCachingFactory : ISessionBoundObjectsCachingFactory {
        public IMessageSink MessageSink { get; private set; }
        public ISessionBoundObjectsCachingFactory InnerFactory { get; private set; }

        /// <summary>
        /// Keyed by channel name with the default string comparer, so names that differ only in
        /// case get separate descriptions.
        /// </summary>
        private readonly CachingDictionary<string, IChannelDescription> mChannelDescriptions;
        /// <summary>
        /// Keyed by the description object with its default equality, so a channel comes back the
        /// same only when the caller passes the same cached description.
        /// </summary>
        private readonly CachingDictionary<IChannelDescription, IChannel> mChannels;
        private readonly CachingDictionary<GroupData, IGroupDescription> mGroupDescriptions;
        /// <summary>
        /// Keyed by description, and descriptions are cached by group Id: two GroupData values with
        /// Id 7 give one description and therefore one group.
        /// </summary>
        private readonly CachingDictionary<IGroupDescription, IGroup> mGroups;
        private readonly CachingDictionary<UserData, IFriend> mFriends;
        private readonly CachingDictionary<UserData, IUser> mUsers;

        public SessionBoundObjectsCachingFactory([NotNull] IMessageSink messageSink, [NotNull] ISessionBoundObjectsCachingFactory innerFactory) {
            if (messageSink == null) throw new ArgumentNullException("messageSink");
            MessageSink = messageSink;
            InnerFactory = innerFactory;
            mChannelDescriptions = new CachingDictionary<string, IChannelDescription>(innerFactory.GetOrCreateChannelDescription);
            mChannels = new CachingDictionary<IChannelDescription, IChannel>(innerFactory.GetOrCreateChannel);
            mGroupDescriptions = new CachingDictionary<GroupData, IGroupDescription>(innerFactory.GetOrCreateGroupDescription, GroupDataComparer.Instance);
            // On a miss, the group is built with a channel that the inner factory makes directly
            // from the description's ChannelName, without going through this class's channel
            // caches.
            mGroups = new CachingDictionary<IGroupDescription, IGroup>(groupDescription => innerFactory.GetOrCreateGroup(groupDescription, innerFactory.GetOrCreateChannel(innerFactory.GetOrCreateChannelDescription(groupDescription.ChannelName))));
            mFriends = new CachingDictionary<UserData, IFriend>(innerFactory.GetOrCreateFriend, UserDataComparer.Instance);
            mUsers = new CachingDictionary<UserData, IUser>(innerFactory.GetOrCreateUser, UserDataComparer.Instance);
        }

        public IChannel GetOrCreateChannel(IChannelDescription description) {
            return mChannels.Get(description);
        }

        public IChannelDescription GetOrCreateChannelDescription(string name) {
            return mChannelDescriptions.Get(name);
        }

        /// <summary>
        /// The key check must come before Get, because after Get the key is present either way.
        /// When the account was already cached, the existing friend is refreshed with the new data
        /// through IUserSink, so the cached object has to implement that interface. A first-time
        /// friend is created from this same data and needs no update.
        /// </summary>
        public IFriend GetOrCreateFriend(UserData friendUserData) {
            bool shouldUpdate = mFriends.ContainsKey(friendUserData);
            IFriend friend = mFriends.Get(friendUserData);
            if (shouldUpdate) {
                ((IUserSink)friend).Update(friendUserData);
            }
            return friend;
        }

        /// <summary>
        /// Same pattern as friends but in a separate cache, so one account can have both a user
        /// object and a friend object.
        /// </summary>
        public IUser GetOrCreateUser(UserData userData) {
            bool shouldUpdate = mUsers.ContainsKey(userData);
            IUser user = mUsers.Get(userData);
            if (shouldUpdate) {
                ((IUserSink)user).Update(userData);
            }
            return user;
        }

        /// <summary>
        /// Disposed groups are purged first, so a request for their description builds a new group
        /// instead of returning a disposed one.
        /// </summary>
        public IGroup GetOrCreateGroup(IGroupDescription groupDescription, IChannel channel) {
            // Remove all groups that have WasDisposed true
            mGroups.RemoveAll(g => g.Value.WasDisposed);
            return mGroups.Get(groupDescription);
        }

        public IGroupDescription GetOrCreateGroupDescription(GroupData groupData) {
            return mGroupDescriptions.Get(groupData);
        }

        public IInvitation GetOrCreateInvitation(InvitationData invitationData) {
            return InnerFactory.GetOrCreateInvitation(invitationData);
        }

        #region Nested type: UserDataComparer

        private sealed class UserDataComparer : IEqualityComparer<UserData> {
            private static readonly IEqualityComparer<UserData> sInstance = new UserDataComparer();

            public static IEqualityComparer<UserData> Instance {
                get { return sInstance; }
            }

            #region IEqualityComparer<UserData> Members

            /// <summary>
            /// Two UserData values are equal only when they have the same runtime type and
            /// AccountId. Other fields are ignored, which is what lets updated data hit the cached
            /// entry.
            /// </summary>
            public bool Equals(UserData x, UserData y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                return x.AccountId.Equals(y.AccountId);
            }

            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Base declaration has NotNull annotation", MessageId = "0")]
            public int GetHashCode(UserData obj) {
                // Hashes AccountId only, consistent with Equals.
                return obj.AccountId.GetHashCode();
            }
            #endregion
        }
        #endregion

        #region Nested type: GroupDataComparer

        private sealed class GroupDataComparer : IEqualityComparer<GroupData> {
            private static readonly IEqualityComparer<GroupData> sInstance = new GroupDataComparer();

            public static IEqualityComparer<GroupData> Instance {
                get { return sInstance; }
            }

            #region IEqualityComparer<GroupData> Members

            /// <summary>
            /// Equality uses only runtime type and Id, so changed group data with the same Id still
            /// maps to the cached description.
            /// </summary>
            public bool Equals(GroupData x, GroupData y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                return x.Id.Equals(y.Id);
            }

            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Base declaration has NotNull annotation")]
            public int GetHashCode(GroupData obj) {
                return obj.Id.GetHashCode();
            }
            #endregion
        }
        #endregion
    }
}
