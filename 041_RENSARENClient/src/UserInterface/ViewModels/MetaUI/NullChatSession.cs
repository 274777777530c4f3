using System;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Instrumentations;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
	/// <summary>
	/// The session of the null chat, used when the chat could not connect: no friends, channels or
	/// groups, and none of its events is ever raised. Whatever needs the chat server gets no
	/// answer: its promise is never set.
	/// </summary>
	public class NullChatSession : ISession
	{
		public event EventHandler<SomeoneAddedYouAsFriendEventArgs> SomeoneAddedYouAsFriend { add { } remove { } }
		public event EventHandler<InvitationAcceptedEventArgs> InvitationAccepted { add { } remove { } }
		public event EventHandler<InvitationDeclinedEventArgs> InvitationDeclined { add { } remove { } }
		public event EventHandler<InvitationsReceivedEventArgs> InvitationReceived { add { } remove { } }
		public event EventHandler<GroupMemberKickedEventArgs> YouWasKickedFromGroup { add { } remove { } }

		/// <summary>
		/// No chat account is known without a connection.
		/// </summary>
		public Guid AccountId { get { return Guid.Empty; } }

		public IObservableEnumerable<IFriend> Friends { get { return Empty<IFriend>(); } }
		public IObservableEnumerable<IChannelDescription> ChannelDescriptions { get { return Empty<IChannelDescription>(); } }
		public IObservableEnumerable<IGroup> Groups { get { return Empty<IGroup>(); } }

		public IUser GetUser(Guid accountId)
		{
			return new NullChatUser(accountId);
		}

		public IDisposable SubscribeForWhispers(Action<IUser, TextMessage> handler) { return new NullDisposable(); }
		public IDisposable SubscribeForChatMessages(Action<IChannel, TextMessage> handler) { return new NullDisposable(); }
		public IDisposable SubscribeForFriendPropertyChanged(Action<FriendChangedMessage> handler) { return new NullDisposable(); }
		public IDisposable SubscribeForDisconnected(Action handler) { return new NullDisposable(); }
		public IDisposable SubscribeForReconnected(Action handler) { return new NullDisposable(); }

		public IPromise<IChannel> JoinChannel(string name) { return NotConnected<IChannel>(); }
		public IPromise<IGroup> CreateGroup(string groupName, int capacity, bool isPersistent) { return NotConnected<IGroup>(); }
		public IPromise<ImportFriendsFromFacebookCode> ImportFacebookFriends() { return NotConnected<ImportFriendsFromFacebookCode>(); }

		public void Dispose()
		{
		}

		/// <summary>
		/// Never set: the callers expect the server's answer later, and one that failed at once
		/// would throw before they attach their OnError.
		/// </summary>
		internal static IPromise<T> NotConnected<T>()
		{
			return new Promise<T>();
		}

		private static IObservableEnumerable<T> Empty<T>()
		{
			return new ObservableEnumerable<T>(() => new T[0], handler => new NullDisposable());
		}
	}
}
