/*
 * Wraps a chat-and-friends session as the game's friends-list controller. A local guid list is
 * rebuilt from the session whenever its friends collection reports a change. The session's
 * "someone added you" event is re-raised as WasAddedAsFriend. Add and remove return promises that
 * reject with a FriendsException wrapping the cause, and raise FriendAdded or FriendRemoved on
 * success. Dispose detaches both session subscriptions and must be called before the controller is
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.AccountSystem.Client;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Core.Compability.Utilities;
using IObservableEnumerable = Dalvevio.Core.Compatibility.Collections.IObservableEnumerable<Dalvevio.ChatAndFriends.Client.Api.IFriend>;

namespace RENSAREN.Client.Metagameplay.Friends
{
	public class FriendsListController : IFriendsListController, IDisposable
	{
		private readonly ISession mChatAndFriendsSession;
		private readonly int mMaximumAllowedFriends;
        private FriendListEvent mFriendAddedDelegate;
        private FriendListEvent mFriendRemovedDelegate;
        private readonly IDisposable mFriendsChangeObserver;
        /// <summary>
        /// Holds only what the last change notification supplied; it is not updated directly by
        /// AddFriend or RemoveFriend.
        /// </summary>
        private readonly List<Guid> mFriends = new List<Guid>();
	    private FriendListEvent mWasAddedAsFriendDelegate;

	    public int AmountOfFriends
	    {
	        // Counts the session's live collection, not mFriends, so it can differ from Friends
	        // between change notifications.
	        get { return mChatAndFriendsSession.Friends.Count();}
	    }

        public IEnumerable<Guid> Friends
	    {
	        get { return mFriends; }
	    }

        public event FriendListEvent FriendAdded
        {
            add { mFriendAddedDelegate += value; }
            remove { mFriendAddedDelegate -= value; }
        }

        public event FriendListEvent FriendRemoved
        {
            add { mFriendRemovedDelegate += value; }
            remove { mFriendRemovedDelegate -= value; }
        }

        public event FriendListEvent WasAddedAsFriend
        {
            add { mWasAddedAsFriendDelegate += value; }
            remove { mWasAddedAsFriendDelegate -= value; }
        }

		public FriendsListController( ISession chatAndFriendsSession, int maximumAllowedFriends)
		{
			mChatAndFriendsSession = chatAndFriendsSession;
			mMaximumAllowedFriends = maximumAllowedFriends;

			// Keeps the subscription handle so Dispose can stop the OnFriendsChanged callbacks.
			mFriendsChangeObserver = mChatAndFriendsSession.Friends.SubscribeForChanges(OnFriendsChanged);
			mChatAndFriendsSession.SomeoneAddedYouAsFriend += OnWasAddedAsFriend;
        }

	    private void OnWasAddedAsFriend(object sender, SomeoneAddedYouAsFriendEventArgs e)
	    {
            if (mWasAddedAsFriendDelegate != null)
                mWasAddedAsFriendDelegate(e.User.AccountId);
	    }

	    private void OnFriendsChanged(IObservableEnumerable friends)
        {
            // Replaces the whole list on each notification, so duplicates or stale entries from
            // earlier notifications cannot accumulate.
            mFriends.Clear();
            mFriends.AddRange(friends.Select(f => f.AccountId));
        }

	    public IPromise<Nothing> AddFriend(Guid friend)
		{
            // Uses >= against the configured limit. For example, with a limit of 50 and 50 current
            // friends, the request is rejected before any server call.
            if (AmountOfFriends >= mMaximumAllowedFriends)
				return new Promise<Nothing>(false).Set(new FriendsException(friend, FriendsException.Operation.AddFriend, new MaxFriendsReachedException()));

	        if (IsFriend(friend))
	            return new Promise<Nothing>(false).Set(
                    new FriendsException(friend, FriendsException.Operation.AddFriend,
                        new InvalidOperationException("Already a friend")));

            var user = mChatAndFriendsSession.GetUser(friend);
			// On success, the new friend's AccountId is reported through FriendAdded. Any failure
			// is wrapped as a FriendsException for the AddFriend operation.
			return user.MakeFriend().ForwardToNothing(f => InvokeFriendAdded(f.AccountId), e => new FriendsException(friend, FriendsException.Operation.AddFriend, e));
		}

		public IPromise<Nothing> RemoveFriend(Guid friend)
		{
            // Searches the session's live friends rather than mFriends. An unknown guid rejects
            // immediately with "Friend not found".
            var existingFriend = mChatAndFriendsSession.Friends.FirstOrDefaultAotCompatible(f => f.AccountId == friend);
            if (existingFriend == null)
		    {
                return new Promise<Nothing>(false).Set(new FriendsException(friend, FriendsException.Operation.RemoveFriend, new InvalidOperationException("Friend not found")));
            }

            // FriendRemoved receives the requested guid rather than a value taken from the
            // completed promise.
            return existingFriend.BreakFriendship().ForwardToNothing(f => InvokeFriendRemoved(friend), e => new FriendsException(friend, FriendsException.Operation.RemoveFriend, e));
        }

	    private void InvokeFriendRemoved(Guid follower)
	    {
            if (mFriendRemovedDelegate != null) mFriendRemovedDelegate(follower);
        }

		private void InvokeFriendAdded(Guid friend)
		{
            if (mFriendAddedDelegate != null) mFriendAddedDelegate(friend);
		}

	    public bool IsFriend(Guid player)
	    {
            return mChatAndFriendsSession.Friends.Any(f=>f.AccountId == player);
	    }

	    /// <summary>
	    /// Both steps undo the subscriptions made in the constructor.
	    /// </summary>
	    public void Dispose()
	    {
	        mFriendsChangeObserver.Dispose();
            mChatAndFriendsSession.SomeoneAddedYouAsFriend -= OnWasAddedAsFriend;
	    }
	}
}
