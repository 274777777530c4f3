using System;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// The session owns its event subscriptions and the server connection; disposing it ends both.
    /// </summary>
    [PublicAPI]
    public interface ISession : IDisposable
    {
        /// <summary>
        /// A SomeoneAddedYouAsFriend event occurs when someone adds you as friend.
        /// </summary>
        event EventHandler<SomeoneAddedYouAsFriendEventArgs> SomeoneAddedYouAsFriend;
        
        /// <summary>
        /// Gets local account id.
        /// </summary>
        Guid AccountId { get; }

        /// <summary>
        /// Returns a user object for any account id, even one that is not a friend.
        /// </summary>
        IUser                    GetUser(Guid accountId);

        /// <summary>
        /// Not supported by the current session, which always throws here.
        /// </summary>
        IDisposable SubscribeForWhispers(Action<IUser, TextMessage> handler);
        IObservableEnumerable<IFriend> Friends { get; }
        IObservableEnumerable<IChannelDescription> ChannelDescriptions { get; }
        IObservableEnumerable<IGroup> Groups { get; }
        IDisposable SubscribeForChatMessages(Action<IChannel, TextMessage> handler);
        
        /// <summary>
        /// The promise resolves with null when the server denies the join, so callers must check
        /// for null.
        /// </summary>
        IPromise<IChannel>       JoinChannel(string name);
        /// <summary>
        /// Handlers receive the raw change message for every friend update the server sends.
        /// </summary>
        IDisposable SubscribeForFriendPropertyChanged(Action<FriendChangedMessage> handler);
        IDisposable SubscribeForDisconnected(Action handler);
        IDisposable SubscribeForReconnected(Action handler);
        /// <summary>
        /// Capacity and persistence are passed to the server as given; the group's channel is
        /// created together with the group.
        /// </summary>
        IPromise<IGroup> CreateGroup(string groupName, int capacity, bool isPersistent);

        /// <summary>
        /// An InvitationAccepted event occurs when an invitation to join group made by you was accepted.
        /// </summary>
        event EventHandler<InvitationAcceptedEventArgs>  InvitationAccepted;

        /// <summary>
        /// An InvitationDeclined event occurs when an invitation to join group made by you was declined.
        /// </summary>
        event EventHandler<InvitationDeclinedEventArgs>  InvitationDeclined;

        /// <summary>
        /// An InvitationReceived event occurs when an invitation to join group was made for you.
        /// </summary>
        event EventHandler<InvitationsReceivedEventArgs>      InvitationReceived;

        /// <summary>
        /// Server will retrieve your friend list from Facebook and will add new friends to your account.
        /// In case of success list of Facebook friends will be refreshed on client.
        /// </summary>
        IPromise<ImportFriendsFromFacebookCode> ImportFacebookFriends();

        /// <summary>
        /// YouWasKickedFromGroup event occurs when you was kicked from group.
        /// </summary>
        event EventHandler<GroupMemberKickedEventArgs>  YouWasKickedFromGroup;
    }
}
