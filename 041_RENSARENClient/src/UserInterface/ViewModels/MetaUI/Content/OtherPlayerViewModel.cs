/*
 * Holds fixed profile data for a player and keeps an observable flag saying whether that player
 * can be challenged. The flag is true only for someone other than the own player who is in the
 * current chat channel. On each channel change it drops the old channel's join/leave events,
 * recomputes the flag from the participant list and listens to the new channel. Dispose releases
 * the friendship view model and every subscription.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class OtherPlayerViewModel : IOtherPlayerViewModel, IDisposable
    {
        private readonly IObservableValue<IChatChannelViewModel> mChatChannelViewModel;
        private readonly IFriendshipViewModel mFriendship;
        private readonly bool mIsOwnPlayer;
        /// <summary>
        /// Written only by OnChatChannelChanged and the join/leave handlers; callers read it
        /// through IsChallengable.
        /// </summary>
        private readonly IObservableVariable<bool> mIsChallengeable = new ObservableBool();
        private IChatChannelViewModel mCurrentChannel;

        public OtherPlayerViewModel(
            Guid accountHash,
            string displayName,
            string masterImage,
            int level,
            LeagueTier tier,
            IObservableValue<IChatChannelViewModel> chatChannelViewModel,
            IFriendshipViewModel friendship,
            bool isOwnPlayer)
        {
            mChatChannelViewModel = chatChannelViewModel;
            mFriendship = friendship;
            mIsOwnPlayer = isOwnPlayer;

            Tier = tier;
            Level = level;
            MasterImage = masterImage;
            DisplayName = displayName;
            // AccountHash must be set before the first OnChatChannelChanged call, which reads it.
            AccountHash = accountHash;

            mChatChannelViewModel.ValueChanged += OnChatChannelChanged;
            // Applies the channel that is already set, since ValueChanged fires only on later
            // changes.
            OnChatChannelChanged(mChatChannelViewModel.Value);
        }

        private void OnChatChannelChanged(IChatChannelViewModel chatChannel)
        {
            // Detaching first keeps events from a replaced channel from changing the flag.
            CleanupCurrentChannel();
            mCurrentChannel = chatChannel;
            mIsChallengeable.Value = !mIsOwnPlayer && chatChannel != null && chatChannel.Participants.Contains(AccountHash);
            // The own player never subscribes, so their flag stays false whatever the channel
            // reports.
            if (mCurrentChannel != null && !mIsOwnPlayer)
            {
                mCurrentChannel.OnParticipantJoined += OnParticipantJoined;
                mCurrentChannel.OnParticipantLeft += OnParticipantLeft;
            }
        }

        private void CleanupCurrentChannel()
        {
            if (mCurrentChannel != null)
            {
                mCurrentChannel.OnParticipantJoined -= OnParticipantJoined;
                mCurrentChannel.OnParticipantLeft -= OnParticipantLeft;
                mCurrentChannel = null;
            }
        }

        private void OnParticipantLeft(Guid accountHash)
        {
            // Events for other accounts are ignored.
            if (AccountHash == accountHash)
                mIsChallengeable.Value = false;
        }

        private void OnParticipantJoined(Guid accountHash)
        {
            if (AccountHash == accountHash)
                mIsChallengeable.Value = true;
        }

        public Guid AccountHash { get; private set; }
        public string DisplayName { get; private set; }
        public string MasterImage { get; private set; }
        public int Level { get; private set; }
        public LeagueTier Tier { get; private set; }
        public IObservableValue<bool> IsChallengable { get { return mIsChallengeable; } }
        public IFriendshipViewModel Friendship { get { return mFriendship; } }

        public void Dispose()
        {
            // The friendship view model passed to the constructor is disposed here, so this
            // instance owns it.
            mFriendship.Dispose();
            mChatChannelViewModel.ValueChanged -= OnChatChannelChanged;
            CleanupCurrentChannel();
        }
    }
}
