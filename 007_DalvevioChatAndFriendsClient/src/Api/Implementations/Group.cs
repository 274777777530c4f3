/*
 * Represents one joined group on the client and ties it to the session's message dispatcher and
 * web services. Invites, kicks, leaves and broadcasts go out as web service calls that return
 * promises, and data reads and writes go through a caching service. Membership, broadcast and
 * data-change messages arrive through dispatcher subscriptions opened in the constructor. Each
 * handler first drops messages whose group id differs from this group's, then raises the matching
 * event. The subscriptions stay open until Dispose, which Leave calls after a successful leave.
 */
using System;
using System.Collections.Generic;

using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    internal sealed class Group : IGroup, IDisposable
    {
        [NotNull]
        private readonly SessionContext mSessionContext;
        [NotNull]
        private readonly IGroupDataSerializer mDataSerializer;

        public IGroupDescription GroupDescription { get; private set; }

        public IChannel Channel { get; private set; }

        /// <summary>
        /// Five dispatcher subscriptions are opened here and their handles kept for Dispose. Each
        /// subscription is keyed only by message type, which is why every handler checks the group
        /// id itself.
        /// </summary>
        internal Group([NotNull] IGroupDescription groupDescription, [NotNull] IChannel channel, [NotNull] SessionContext sessionContext, [NotNull] IGroupDataSerializer dataSerializer, [NotNull] IGroupDataCachingService groupDataCachingService)
        {
            mSessionContext = sessionContext;
            mDataSerializer = dataSerializer;
            GroupDescription = groupDescription;
            Channel = channel;
            mGroupDataCachingService = groupDataCachingService;

            mOnMemberJoinedSubscription = mSessionContext.Dispatcher.Subscribe<GroupInvitationAcceptedMessage>(OnMemberJoined);
            mOnMemberLeftSubscription = mSessionContext.Dispatcher.Subscribe<GroupMemberLeftMessage>(OnMemberLeft);
            mOnMemberKickedSubscription = mSessionContext.Dispatcher.Subscribe<GroupMemberKickedMessage>(OnMemberKicked);

            mOnBroadcastMessageSubscription = mSessionContext.Dispatcher.Subscribe<BroadcastDataMessage>(OnBroadcastMessageReceived);
            mOnGroupDataMessageSubscription = mSessionContext.Dispatcher.Subscribe<GroupDataChangedMessage>(OnGroupDataMessageReceived);
        }

        /// <summary>
        /// A null user throws at once, before any request. Otherwise the invite is sent by group id
        /// and the user's account id, and only the result code of the response is passed on.
        /// </summary>
        public IPromise<InviteResultCode> Invite([NotNull] IUser user)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            return mSessionContext.WebServices.Groups.Invite(GroupDescription.Id, user.AccountId).ForwardTo(p => p.Code);
        }

        /// <summary>
        /// Leaving is a Kick of the local user, found through the session by its own account id.
        /// Only a result of Ok disposes the subscriptions and then removes this group from the
        /// groups cache and its channel from the channels cache. Any other code leaves the object
        /// subscribed and cached.
        /// </summary>
        public IPromise<LeaveGroupResultCode> Leave([NotNull] string reason)
        {
            return Kick(reason, mSessionContext.Session.GetUser(mSessionContext.AccountId))
                .Then(code =>
                {
                    if (code.Value != LeaveGroupResultCode.Ok)
                        return;
                    Dispose();
                    mSessionContext.GroupsCache.Remove(ByMatchingGroupDescriptionId);
                    mSessionContext.ChannelsCache.Remove(ByMatchingChannelDescriptionId);
                });
        }

        /// <summary>
        /// Both arguments are checked before anything is sent. The removal request carries the
        /// group id, the reason and the member's account id, and the response is reduced to its
        /// code.
        /// </summary>
        public IPromise<LeaveGroupResultCode> Kick([NotNull] string reason, [NotNull] IUser member)
        {
            if (reason == null)
                throw new ArgumentNullException("reason");
            if (member == null)
                throw new ArgumentNullException("member");

            return mSessionContext.WebServices.Groups.RemoveMember(GroupDescription.Id, reason, member.AccountId).ForwardTo(p => p.Code);
        }

        /// <summary>
        /// Cache removal predicate: it matches any group whose description has the same id, not
        /// only this instance.
        /// </summary>
        internal bool ByMatchingGroupDescriptionId(IGroup g)
        {
            return g.GroupDescription.Id == GroupDescription.Id;
        }

        /// <summary>
        /// Channels are matched by description name, so any cached channel with this group's
        /// channel name is removed.
        /// </summary>
        internal bool ByMatchingChannelDescriptionId(IChannelDescription c)
        {
            return c.Name == Channel.Description.Name;
        }

        /// <summary>
        /// The handler field is copied to a local first, so an unsubscribe on another thread
        /// between the null check and the call cannot cause a null invocation.
        /// </summary>
        private void OnMemberJoined(GroupInvitationAcceptedMessage message)
        {
            if (GroupDescription.Id != message.Group.Id)
                return;

            var handler = mMemberJoinedHandler;
            if (handler != null)
                handler(this, new MemberJoinedEventArgs(mSessionContext.Factory.GetOrCreateUser(message.Invitee)));
        }

        private void OnMemberLeft(GroupMemberLeftMessage message)
        {
            if (GroupDescription.Id != message.Group.Id)
                return;

            var handler = mMemberLeftHandler;
            if (handler != null)
                handler(this, new MemberLeftEventArgs(message.PlayerWhoLeftGroup, message.Reason));
        }

        /// <summary>
        /// No event is raised when the kicked player is the local account. For other members the
        /// kicker, the kicked player, the group description from the factory and the reason are
        /// passed on.
        /// </summary>
        private void OnMemberKicked(GroupMemberKickedMessage message)
        {
            if (GroupDescription.Id != message.Group.Id) return;
            var handler = mMemberKickedMessage;
            if (message.PlayerWhoWasKicked == mSessionContext.AccountId)
                return;
            if (handler != null)
                handler(
                    this,
                    new GroupMemberKickedEventArgs(
                        message.PlayerWhoKicked, message.PlayerWhoWasKicked,
                        mSessionContext.Factory.GetOrCreateGroupDescription(message.Group), message.Reason));
        }

        /// <summary>
        /// Explicit accessors over private delegate fields let the message handlers read the
        /// current invocation list directly.
        /// </summary>
        private EventHandler<MemberJoinedEventArgs> mMemberJoinedHandler;
        public event EventHandler<MemberJoinedEventArgs> MemberJoined
        {
            add { mMemberJoinedHandler += value; }
            remove { mMemberJoinedHandler -= value; }
        }

        private EventHandler<MemberLeftEventArgs> mMemberLeftHandler;
        public event EventHandler<MemberLeftEventArgs> MemberLeft
        {
            add { mMemberLeftHandler += value; }
            remove { mMemberLeftHandler -= value; }
        }

        private EventHandler<GroupMemberKickedEventArgs> mMemberKickedMessage;
        public event EventHandler<GroupMemberKickedEventArgs> MemberKicked
        {
            add { mMemberKickedMessage += value; }
            remove { mMemberKickedMessage -= value; }
        }

        /// <summary>
        /// Data reads, writes and deletes all go through the caching service; this class holds no
        /// copy of the data.
        /// </summary>
        public IPromise<Dictionary<string, object>> GetData()
        {
            return mGroupDataCachingService.Get();
        }

        public IPromise<Nothing> SetData(string key, object value)
        {
            return mGroupDataCachingService.AddOrUpdate(key, value);
        }

        public IPromise<Nothing> DeleteData(string key)
        {
            return mGroupDataCachingService.Delete(key);
        }

        private EventHandler<GroupDataAddedEventArgs> mGroupDataAdded;
        public event EventHandler<GroupDataAddedEventArgs> OnDataAdded { add { mGroupDataAdded += value; } remove { mGroupDataAdded -= value; } }

        private EventHandler<GroupDataChangedEventArgs> mGroupDataChanged;
        public event EventHandler<GroupDataChangedEventArgs> OnDataChanged { add { mGroupDataChanged += value; } remove { mGroupDataChanged -= value; } }

        private EventHandler<GroupDataDeletedEventArgs> mGroupDataDeleted;
        public event EventHandler<GroupDataDeletedEventArgs> OnDataDeleted { add { mGroupDataDeleted += value; } remove { mGroupDataDeleted -= value; } }

        private readonly IDisposable mOnMemberJoinedSubscription;
        private readonly IDisposable mOnMemberLeftSubscription;
        private readonly IDisposable mOnMemberKickedSubscription;
        private readonly IDisposable mOnBroadcastMessageSubscription;
        private readonly IDisposable mOnGroupDataMessageSubscription;

        private readonly IGroupDataCachingService mGroupDataCachingService;

        /// <summary>
        /// The caching service receives every change for this group first, even when no event
        /// handler is attached. Added and Changed values are deserialized only if a handler exists,
        /// so with no subscriber the method returns before deserializing. Deleted carries only the
        /// key. Any other action value raises nothing.
        /// </summary>
        private void OnGroupDataMessageReceived(GroupDataChangedMessage message)
        {
            if (GroupDescription.Id != message.Group.Id)
                return;
            mGroupDataCachingService.OnChange(message);
            switch (message.Action)
            {
                case GroupDataChangedAction.Added:
                    var groupDataAddedHandler = mGroupDataAdded;
                    if (groupDataAddedHandler == null)
                        return;
                    var deserializedAddData = mDataSerializer.DeserializeData(message.Value);
                    groupDataAddedHandler(this, new GroupDataAddedEventArgs(message.Key, deserializedAddData));
                    break;

                case GroupDataChangedAction.Changed:
                    var groupDataChangedHandler = mGroupDataChanged;
                    if (groupDataChangedHandler == null)
                        return;
                    var deserializedChangeData = mDataSerializer.DeserializeData(message.Value);
                    groupDataChangedHandler(this, new GroupDataChangedEventArgs(message.Key, deserializedChangeData));
                    break;

                case GroupDataChangedAction.Deleted:
                    var groupDataDeletedHandler = mGroupDataDeleted;
                    if (groupDataDeletedHandler == null)
                        return;
                    groupDataDeletedHandler(this, new GroupDataDeletedEventArgs(message.Key));
                    break;
            }
        }

        /// <summary>
        /// The payload is serialized before it is sent. Incoming broadcasts are read back with the
        /// same serializer in OnBroadcastMessageReceived.
        /// </summary>
        public IPromise<Nothing> Broadcast(object data)
        {
            var serializedData = mDataSerializer.Serialize(data);
            return mSessionContext.WebServices.GroupData.Broadcast(GroupDescription.Id, serializedData);
        }

        private EventHandler<BroadcastReceivedEventArgs> mBroadcastReceived;
        public event EventHandler<BroadcastReceivedEventArgs> OnBroadcastReceived { add { mBroadcastReceived += value; } remove { mBroadcastReceived -= value; } }

        /// <summary>
        /// The payload is deserialized only when a handler is attached, and only for messages
        /// addressed to this group's id.
        /// </summary>
        private void OnBroadcastMessageReceived(BroadcastDataMessage message)
        {
            if (GroupDescription.Id != message.Group.Id)
                return;

            var handler = mBroadcastReceived;
            if (handler != null)
                handler(this, new BroadcastReceivedEventArgs(message.SenderId, mDataSerializer.DeserializeData(message.Data), message.TimeSent));
        }

        /// <summary>
        /// Ends all five dispatcher subscriptions, then marks the object disposed.
        /// </summary>
        public void Dispose()
        {
            mOnMemberJoinedSubscription.Dispose();
            mOnMemberLeftSubscription.Dispose();
            mOnMemberKickedSubscription.Dispose();
            mOnBroadcastMessageSubscription.Dispose();
            mOnGroupDataMessageSubscription.Dispose();
            WasDisposed = true;
        }
        /// <summary>
        /// Set only by Dispose.
        /// </summary>
        public bool WasDisposed { get; private set; }
    }
}
