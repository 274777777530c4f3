/*
 * Implements the public session API on top of a shared SessionContext, which carries the message
 * dispatcher, web-service proxies, object factory, local caches and the channel and group
 * managers. The constructor subscribes to dispatcher messages. List-change messages refresh or
 * trim the friend, group and channel caches. Invitation, kick and friend-added messages become
 * public events through delegate fields that the custom event accessors combine. Request methods
 * call a web service and map the promised response into client objects with ForwardTo. Dispose
 * ends the stored subscriptions, the error subscription and the dispatcher, and then posts a
 * disconnect request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Promises;
using NotifyCollectionChangedAction = Dalvevio.ChatAndFriends.Client.Api.NotifyCollectionChangedAction;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
	/// <summary>
	/// Represents an opened session on Chat and Friends 2.0 server  and contains operations that can be performed within such session
	/// </summary>
	internal sealed class Session : ISession
	{
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "NotYetImplemented")]
		public IObservableEnumerable<IFriendshipInvitation> FriendshipInvitations { get; private set; }

		#region Events
		/// <summary>
		/// Delegate fields behind the custom event accessors; each dispatch method copies one into
		/// a local before the null check, so a handler removed in between cannot cause a call on
		/// null.
		/// </summary>
		private EventHandler<InvitationAcceptedEventArgs>         mInvitationAcceptedHandler;
        private EventHandler<InvitationDeclinedEventArgs>         mInvitationDeclinedHandler;
        private EventHandler<InvitationsReceivedEventArgs>        mInvitationsReceivedHandler;
        private EventHandler<SomeoneAddedYouAsFriendEventArgs> mSomeoneAddedYouAsFriendHandler;
        private EventHandler<GroupMemberKickedEventArgs>          mYouWasKickedFromGroup;

        /// <summary>
        /// Handles returned by the dispatcher for the dispatch methods below; they are taken in the
        /// constructor and released one by one in Dispose.
        /// </summary>
        private IDisposable mInvitationAcceptedSubscription;
        private IDisposable mInvitationDeclinedSubscription;
        private IDisposable mInvitationReceivedSubscription;
        private IDisposable mSomeoneAddedYouAsFriendSubscription;
        private IDisposable mYouWasKickedFromGroupSubscription;

        /// <summary>
        /// An InvitationAccepted event occurs when an invitation to join group made by you was accepted.
        /// </summary>
        public event EventHandler<InvitationAcceptedEventArgs>  InvitationAccepted
        {
            add    { mInvitationAcceptedHandler += value; }
            remove { mInvitationAcceptedHandler -= value; }
        }

        /// <summary>
        /// An InvitationDeclined event occurs when an invitation to join group made by you was declined.
        /// </summary>
        public event EventHandler<InvitationDeclinedEventArgs>  InvitationDeclined
        {
            add    { mInvitationDeclinedHandler += value; }
            remove { mInvitationDeclinedHandler -= value; }
        }

        /// <summary>
        /// An InvitationReceived event occurs when an invitation to join group was made for you.
        /// </summary>
        public event EventHandler<InvitationsReceivedEventArgs>  InvitationReceived
        {
            // The handler is attached before PushInvitations is called, so any invitation message
            // resulting from that call can already reach it; the call is repeated on every add,
            // not just the first.
            add
            {
                mInvitationsReceivedHandler += value;
                SessionContext.WebServices.Groups.PushInvitations();
            }
            remove { mInvitationsReceivedHandler -= value; }
        }
	    /// <summary>
	    /// Server will retrieve your friend list from Facebook and will add new friends to your account.
	    /// In case of success list of Facebook friends will be refreshed on client.
	    /// </summary>
		public IPromise<ImportFriendsFromFacebookCode> ImportFacebookFriends()
		{
			// Keeps only the Code of the server's import response as the promised result.
			return SessionContext.WebServices.Friendship.ImportFromFacebook().ForwardTo(p => p.Code);
		}

	    /// <summary>
        /// SomeoneAddedYouAsFriend event occurs when someone adds you as friend.
        /// </summary>
        public event EventHandler<SomeoneAddedYouAsFriendEventArgs> SomeoneAddedYouAsFriend
        {
            add    { mSomeoneAddedYouAsFriendHandler += value; }
            remove { mSomeoneAddedYouAsFriendHandler -= value; }
        }

        /// <summary>
        /// YouWasKickedFromGroup event occurs when you was kicked from group.
        /// </summary>
        public event EventHandler<GroupMemberKickedEventArgs>  YouWasKickedFromGroup
        {
            add { mYouWasKickedFromGroup += value; }
            remove
            {
                mYouWasKickedFromGroup -= value;
            }
        }

        #endregion Events

        #region Dispatch

		/// <summary>
		/// With no subscribers it returns at once, so no user or group description objects are
		/// fetched or created from the message; otherwise it resolves the invitee and the group
		/// through the factory's get-or-create lookups.
		/// </summary>
		private void DispatchInvitationAccepted(GroupInvitationAcceptedMessage message)
        {
            var handler = mInvitationAcceptedHandler;
            if (handler == null) return;

            handler(this, new InvitationAcceptedEventArgs(SessionContext.Factory.GetOrCreateUser(message.Invitee), 
                SessionContext.Factory.GetOrCreateGroupDescription(message.Group)));
        }
        
        /// <summary>
        /// Same pattern as the accepted case, and it also passes the decline reason from the
        /// message to the event arguments.
        /// </summary>
        private void DispatchInvitationDeclined(GroupInvitationDeclinedMessage message)
        {
            var handler = mInvitationDeclinedHandler;
            if (handler == null) return;

            handler(this, new InvitationDeclinedEventArgs(SessionContext.Factory.GetOrCreateUser(message.Invitee),
                                                                                SessionContext.Factory.GetOrCreateGroupDescription(message.Group),
                                                                                message.Reason));
        }
        
        /// <summary>
        /// Turns every invitation in the message into an IInvitation through the factory and
        /// delivers them as one batch in a single event; with no subscribers nothing is converted.
        /// </summary>
        private void DispatchInvitationReceived(GroupInvitationReceivedMessage message)
        {
            var handler = mInvitationsReceivedHandler;
            if (handler == null) return;

            // ToList runs the lazy Select right away, so each factory call happens once, before
            // the handler runs, and the collection the handler gets is fixed.
            var result = message.Invitations.Select(invitationData => SessionContext.Factory.GetOrCreateInvitation(invitationData)).ToList();
            
            handler(this, new InvitationsReceivedEventArgs(new Collection<IInvitation>(result)));
        }

        /// <summary>
        /// Intended for internal usage.
        /// Dispatches SomeoneAddedYouAsFriend event
        /// </summary>
        public void DispatchSomeoneAddedYouAsFriend(SomeoneAddedYouAsFriendMessage message)
        {
            // Public, unlike the other dispatch methods, but it follows the same pattern: copy the
            // delegate, skip when it is null, resolve the user through the factory.
            var handler = mSomeoneAddedYouAsFriendHandler;
            if(handler != null)
                handler(this, new SomeoneAddedYouAsFriendEventArgs(SessionContext.Factory.GetOrCreateUser(message.UserData)));
        }

        /// <summary>
        /// Kick messages arrive for any member, but this method acts only when the kicked account
        /// is the local one. It disposes the matching cached group, removes it from the groups
        /// cache, then raises the event.
        /// </summary>
        private void DispatchYouWasKickedReceived(GroupMemberKickedMessage message)
        {
            var handler = mYouWasKickedFromGroup;

            // Kicks of other members are ignored here.
            if(message.PlayerWhoWasKicked != AccountId)
            {
                return;
            }
            
            // Groups are matched by description Id; if no cached group matches, nothing is
            // disposed and the event is not raised.
            var kickedGroup = SessionContext.GroupsCache.FirstOrDefaultAotCompatible(g=>g.GroupDescription.Id == (message.Group.Id));

            if(kickedGroup == null)
                return;

            // Disposal and cache removal both happen before the event, so handlers already see
            // Groups without the kicked group.
            kickedGroup.Dispose();
            SessionContext.GroupsCache.Remove(g=>g.GroupDescription.Id == (message.Group.Id));

            if (handler != null)
                handler(this, new GroupMemberKickedEventArgs(message.PlayerWhoKicked, message.PlayerWhoWasKicked,
                                                             SessionContext.Factory.GetOrCreateGroupDescription(message.Group),
                                                             message.Reason));
        }

        #endregion Dispatch

		/// <summary>
		/// Passes the factory a UserData that holds only the account id; any user object created
		/// from it starts with no other server-supplied fields.
		/// </summary>
		public IUser GetUser(Guid accountId)
		{
		    return SessionContext.Factory.GetOrCreateUser(new UserData { AccountId = accountId });
		}

		/// <summary>
		/// Sends request to server to join the channel with the specified name.
		/// </summary>
		/// <param name="name">the name of the channel to join</param>
		/// <returns></returns>
		public IPromise<IChannel> JoinChannel(string name)
		{
		    // A Denied answer resolves the promise with null instead of failing it; any other code
		    // adds the name to JoinedChannels and returns a newly built local channel object.
		    return SessionContext.WebServices.Channels.
		                 Join(name).
		                 ForwardTo(new Promise<IChannel>(), result =>
		                                                        {
		                                                            if (result.Code == JoinResultCode.Denied)
		                                                                return null;
                                                                    SessionContext.JoinedChannels.Add(name);
                                                                    return SessionContext.ChannelManager.CreateLocalObject(name);
		                                                        });
		}

        /// <summary>
        /// Forwards straight to the dispatcher, so the handler receives the same
        /// FriendChangedMessage objects that the constructor's own subscription passes to the
        /// factory.
        /// </summary>
        public IDisposable SubscribeForFriendPropertyChanged(Action<FriendChangedMessage> handler)
        {
            return SessionContext.Dispatcher.Subscribe(handler);
        }

        /// <summary>
        /// The list-change and FriendChanged subscriptions made here keep no handle and are not
        /// disposed one by one in Dispose; the five event-related ones are stored.
        /// </summary>
        internal Session(SessionContext sessionContext)
        {
            SessionContext = sessionContext;

            // Group and friend list changes always trigger a full cache refresh; channel changes
            // go through OnChannelListChanged, which can remove a single entry instead.
            SessionContext.Dispatcher.Subscribe<GroupsListChangedMessage>(m => SessionContext.GroupsCache.Refresh());
            SessionContext.Dispatcher.Subscribe<FriendListChangedMessage>(m => SessionContext.FriendsCache.Refresh());
            SessionContext.Dispatcher.Subscribe<ChannelsListChangedMessage>(OnChannelListChanged);

            // The changed user data is passed to both the friend lookup and the user lookup, so
            // the factory gets it for both kinds of object.
            sessionContext.Dispatcher.Subscribe<FriendChangedMessage>(m =>
            {
                sessionContext.Factory.GetOrCreateFriend(m.UserData);
                sessionContext.Factory.GetOrCreateUser(m.UserData);
            });

            mInvitationAcceptedSubscription = SessionContext.Dispatcher.Subscribe<GroupInvitationAcceptedMessage>(DispatchInvitationAccepted);
            mInvitationDeclinedSubscription = SessionContext.Dispatcher.Subscribe<GroupInvitationDeclinedMessage>(DispatchInvitationDeclined);
            mInvitationReceivedSubscription = SessionContext.Dispatcher.Subscribe<GroupInvitationReceivedMessage>(DispatchInvitationReceived);
            mYouWasKickedFromGroupSubscription = SessionContext.Dispatcher.Subscribe<GroupMemberKickedMessage>(DispatchYouWasKickedReceived);
            mSomeoneAddedYouAsFriendSubscription = sessionContext.Dispatcher.Subscribe<SomeoneAddedYouAsFriendMessage>(DispatchSomeoneAddedYouAsFriend);
        }

	    /// <summary>
	    /// Deleted removes only the cached channel whose Name equals the message's ChannelName;
	    /// Added, and any other action, refreshes the whole channels cache.
	    /// </summary>
	    private void OnChannelListChanged(ChannelsListChangedMessage message)
        {
            if (message.Action == NotifyCollectionChangedAction.Deleted)
            {
                SessionContext.ChannelsCache.Remove(c => c.Name == message.ChannelName);
                return;
            }
            SessionContext.ChannelsCache.Refresh();
        }

	    /// <summary>
	    /// Both reconnection subscriptions go to the context's ReconnectionEventsProvider, not the
	    /// dispatcher, and return its handle.
	    /// </summary>
	    public IDisposable SubscribeForDisconnected(Action handler)
        {
            return SessionContext.ReconnectionEventsProvider.Disconnected.Subscribe(handler);
        }

        public IDisposable SubscribeForReconnected(Action handler)
        {
            return SessionContext.ReconnectionEventsProvider.Reconnected.Subscribe(handler);
        }

        /// <summary>
        /// Creates new group with specified name, capacity and with specified persistence
        /// </summary>
        /// <param name="groupName">the name of the group to create</param>
        /// <param name="capacity">the capacity of the gruoup to create</param>
        /// <param name="isPersistent">Indicates whether group is persistent group. Persistent group means that the group lives at Chat and Friends server as along as it is possible. </param>
        public IPromise<IGroup> CreateGroup(string groupName, int capacity, bool isPersistent)
        {
            // When the server returns the new group's data, a channel object is built from its
            // ChannelName first and then given to the groups manager, which builds the IGroup that
            // resolves the promise.
            return SessionContext.WebServices.Groups.Create(groupName, capacity, isPersistent).ForwardTo(
                groupData => SessionContext.GroupsManager.CreateLocalObject(groupData, SessionContext.ChannelManager.CreateLocalObject(groupData.ChannelName)));
        }

        /// <summary>
        /// The stored subscriptions, the error subscription and the dispatcher are released before
        /// the disconnect request is posted; the promise from Disconnect is discarded.
        /// </summary>
        public void Dispose()
        {
            mInvitationAcceptedSubscription.Dispose();
            mInvitationDeclinedSubscription.Dispose();
            mInvitationReceivedSubscription.Dispose();
            mSomeoneAddedYouAsFriendSubscription.Dispose();
            mYouWasKickedFromGroupSubscription.Dispose();
            SessionContext.SubscribeForErrorsHandler.Dispose();
            SessionContext.Dispatcher.Dispose();
            SessionContext.WebServices.Session.Disconnect();
        }

        public IDisposable SubscribeForWhispers(Action<IUser, TextMessage> handler)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Friends, ChannelDescriptions and Groups return the context's caches themselves, so
        /// refreshes and removals done by the dispatcher handlers show through these properties.
        /// </summary>
        public IObservableEnumerable<IFriend> Friends
        {
            get { return SessionContext.FriendsCache; }
        }

        public IObservableEnumerable<IChannelDescription> ChannelDescriptions
        {
            get { return SessionContext.ChannelsCache; }
        }

        public IObservableEnumerable<IGroup> Groups
        {
            get { return SessionContext.GroupsCache; }
        }

        /// <summary>
        /// Set only by the constructor; it holds all the state that this session shares with the
        /// factory, managers and web services.
        /// </summary>
        public SessionContext SessionContext { get; private set; }

        public IDisposable SubscribeForChatMessages(Action<IChannel, TextMessage> handler)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// DispatchYouWasKickedReceived compares kick messages against this id to detect kicks of
        /// the local user.
        /// </summary>
        public Guid AccountId => SessionContext.AccountId;
    }
}
