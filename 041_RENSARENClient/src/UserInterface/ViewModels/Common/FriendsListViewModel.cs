/*
 * Keeps a live count of players who are both in the meta gameplay chat channel and on the friends
 * list. The constructor subscribes to both sources and then counts the current participants once.
 * After that, each add or remove event changes the count by one, but only when the other source
 * also contains that Guid. Dispose removes all four handlers.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class FriendsListViewModel : IFriendsListViewModel, IDisposable
    {
        private readonly IFriendsListController mFriendsList;
        private readonly IChatChannelViewModel mMetaGameplayChat;
        private readonly IObservableVariable<int> mChallengableFriendCount = new ObservableInt();

        public IObservableValue<int> ChallengableFriendCount
        {
            get { return mChallengableFriendCount; }
        }

        public FriendsListViewModel(IFriendsListController friendsList, IChatChannelViewModel metaGameplayChat)
        {
            mFriendsList = friendsList;
            mMetaGameplayChat = metaGameplayChat;

            mFriendsList.FriendAdded += OnFriendAdded;
            mFriendsList.FriendRemoved += OnFriendRemoved;

            mMetaGameplayChat.Participants.ItemAdded += OnChannelParticipantsJoined;
            mMetaGameplayChat.Participants.ItemRemoved += OnChannelParticipantLeft;

            int challengableCount = 0;
            // With participants A, B and C, of whom only A and C are friends, the count starts at
            // 2.
            foreach (Guid participant in mMetaGameplayChat.Participants)
            {
                if (mFriendsList.IsFriend(participant))
                {
                    challengableCount++;
                }
            }

            mChallengableFriendCount.Value = challengableCount;
        }

        private void OnFriendRemoved(Guid friend)
        {
            // A removed friend counts only if they are still in the channel. A repeated event for
            // the same Guid changes the count again, because nothing records who was already
            // counted.
            if (mMetaGameplayChat.Participants.Contains(friend))
            {
                mChallengableFriendCount.Value -= 1;
            }
        }

        private void OnFriendAdded(Guid friend)
        {
            if (mMetaGameplayChat.Participants.Contains(friend))
            {
                mChallengableFriendCount.Value += 1;
            }
        }

        private void OnChannelParticipantLeft(Guid participant)
        {
            // Whether the participant is a friend is checked at the moment they leave.
            if (mFriendsList.IsFriend(participant))
            {
                mChallengableFriendCount.Value -= 1;
            }
        }

        private void OnChannelParticipantsJoined(Guid participant)
        {
            if (mFriendsList.IsFriend(participant))
            {
                mChallengableFriendCount.Value += 1;
            }
        }

        public void Dispose()
        {
            mMetaGameplayChat.Participants.ItemAdded -= OnChannelParticipantsJoined;
            mMetaGameplayChat.Participants.ItemRemoved -= OnChannelParticipantLeft;

            mFriendsList.FriendAdded -= OnFriendAdded;
            mFriendsList.FriendRemoved -= OnFriendRemoved;
        }
    }
}
