/*
 * Represents another account as seen from one session: it holds the account id and online flag
 * from the server's UserData, and reaches web services, caches and the dispatcher through the
 * session context. MakeFriend sends an add request; once that continues, it gets the friend from
 * the session factory and puts it in the friends cache. Online changes arrive either through
 * Update or through FriendChangedMessage subscriptions.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [Dalvevio.Core.Compatibility.Annotations.Virtual]
    class User : IUser, IUserSink
    {
        public Guid AccountId { get; private set; }
        public bool IsOnline { get; private set; }

        internal SessionContext SessionContext{ get; private set; }

        internal User(UserData userData, SessionContext connection)
        {
            this.AccountId = userData.AccountId;
            this.IsOnline = userData.IsOnline;
            this.SessionContext = connection;
        }


        public IPromise<IFriend> MakeFriend()
        {
            return this.SessionContext.WebServices.Friendship.AddFriend(this.SessionContext.AccountId, this.AccountId)
                .ContinueWith(friendUserData =>
                {
                    // The friend is built from the UserData the server returned, not from this
                    // User's fields.
                    var friend = SessionContext.Factory.GetOrCreateFriend(friendUserData);
                    this.SessionContext.FriendsCache.Add(friend);
                    this.SessionContext.FriendsCache.Refresh();
                    return friend;
                });
        }

        public IDisposable SubscribeForPropertyChanged(Action<IUser, string> handler)
        {
            // The last seen online state is captured per subscription, so the handler fires only
            // on a real change: true then true is silent, and true then false fires once with
            // "IsOnline".
            var lastIsOnline = this.IsOnline;
            return this.SessionContext.Dispatcher.Subscribe<FriendChangedMessage>(m=>
                {
                    // Every FriendChangedMessage reaches every subscriber, so messages about other
                    // accounts are ignored here.
                    if (m.UserData.AccountId != this.AccountId)
                        return;
                    if (lastIsOnline != m.UserData.IsOnline)
                    {
                        lastIsOnline = m.UserData.IsOnline;
                        this.IsOnline = m.UserData.IsOnline;
                        handler(this, "IsOnline");
                    }
                });
        }

        /// <summary>
        /// Overwrites IsOnline without notifying property-change handlers.
        /// </summary>
        public virtual void Update(UserData newUserData)
        {
            SessionContext.Services.Logger.Debug("Update " + AccountId + " to " + newUserData.IsOnline);
            this.IsOnline = newUserData.IsOnline;
        }

        public IDisposable SubscribeForWhisper(Action<TextMessage> handler)
        {
            throw new NotSupportedException();
        }

        public void Whisper(string message)
        {
            throw new NotSupportedException();
        }
    }
}
