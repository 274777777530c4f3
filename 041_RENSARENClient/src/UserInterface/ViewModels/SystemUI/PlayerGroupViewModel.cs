/*
 * Drives one lobby slot in the multiplayer panel. Assigning User recomputes the shown name, the
 * ready state and which actions the slot offers, then notifies UserUpdated listeners. An occupied
 * slot lets the host kick others, anyone mute others when chat exists, and the local user set
 * ready. An empty slot lets only the host invite, auto-invite or start matchmaking. Actions pass
 * straight to the multiplayer manager or, for auto-invite and matchmaking, to the owning lobby
 * view model.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using Dalvevio.Unity;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class PlayerGroupViewModel : IPlayerGroupViewModel
    {
        /// <summary>
        /// Every assignment refreshes all bindings, even when the user is the same.
        /// SyncPlayerGroups relies on this to update reused slots.
        /// </summary>
        public MultiplayerUser User
        {
            get => mUser;
            set
            {
                mUser = value;
                UpdateUser();
            }
        }
        private MultiplayerUser mUser;

        public int UserIndex { get; }

        /// <summary>
        /// Recomputed in UpdateUser by comparing the slot's user with the manager's own user.
        /// </summary>
        public bool IsLocalUser { get; private set; }
        /// <summary>
        /// Fixed at construction. The lobby panel always passes true.
        /// </summary>
        public bool ShowReady { get; private set; }
        public IObservableAction<MultiplayerUser> UserUpdated { get; } = new ObservableAction<MultiplayerUser>();
        public IObservableValue<string> UserName => mUserName;
        public IObservableValue<bool> IsReady => mIsReady;
        public IObservableValue<bool> CanKick => mCanKick;
        public IObservableValue<bool> CanInvite => mCanInvite;
        public IObservableValue<bool> CanAutoInvite => mCanAutoInvite;
        public IObservableValue<bool> CanMatch => mCanMatch;
        public IObservableValue<bool> CanMute => mCanMute;
        public IObservableValue<bool> CanSetReady => mCanSetReady;
        public IObservableValue<bool> CanShowProfile => mCanShowProfile;

        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IMultiplayerLobbyViewModel mLobbyViewModel;

        private readonly ObservableString mUserName = new ObservableString();
        private readonly ObservableBool mIsReady = new ObservableBool();
        private readonly ObservableBool mCanKick = new ObservableBool();
        private readonly ObservableBool mCanInvite = new ObservableBool();
        private readonly ObservableBool mCanAutoInvite = new ObservableBool();
        private readonly ObservableBool mCanMatch = new ObservableBool();
        private readonly ObservableBool mCanMute = new ObservableBool();
        private readonly ObservableBool mCanSetReady = new ObservableBool();
        private readonly ObservableBool mCanShowProfile = new ObservableBool();

        public PlayerGroupViewModel(IMultiplayerManager multiplayerManager, IMultiplayerLobbyViewModel lobbyViewModel, bool showReady, int userIdx, MultiplayerUser user)
        {
            mMultiplayerManager = multiplayerManager;
            mLobbyViewModel = lobbyViewModel;

            ShowReady = showReady;
            UserIndex = userIdx;
            // The manager and lobby references must be assigned before this line, because the
            // setter's UpdateUser reads the manager.
            User = user;

            UpdateUser();
        }

        /// <summary>
        /// Acts on the local user whatever slot this is. The UI should offer it only where
        /// CanSetReady is true.
        /// </summary>
        public void SetReady(bool ready)
        {
            mMultiplayerManager.SetUserReady(ready);
        }

        public void KickUser()
        {
            mMultiplayerManager.KickUser(mUser);
        }

        /// <summary>
        /// Sends a general friend invitation for the lobby, not one tied to this slot.
        /// </summary>
        public void Invite()
        {
            mMultiplayerManager.InviteFriends(LocalizationManager.Translate("Multiplayer.InvitationText"));
        }

        public void AutoInvite()
        {
            // Uses the lobby's auto invite user, which may be null. CanAutoInvite does not check
            // whether that user is set, so nothing is sent when it is null.
            var autoInviteUser = mLobbyViewModel.AutoInviteUser.Value;
            if (autoInviteUser == null)
                return;
            mMultiplayerManager.InviteUser(autoInviteUser, LocalizationManager.Translate("Multiplayer.InvitationText"));
        }

        /// <summary>
        /// Starts matchmaking through the lobby view model, which tracks IsMatchmaking.
        /// </summary>
        public void Match()
        {
            mLobbyViewModel.Matchmaking(true);
        }

        public void Mute(bool mute)
        {
            mMultiplayerManager.MuteUser(mUser, mute);
        }

        public void ShowProfile()
        {
            mMultiplayerManager.ShowProfile(mUser);
        }

        /// <summary>
        /// Chooses between the occupied-slot and empty-slot rules. The action flags are mutually
        /// exclusive across the two branches, so a slot never offers both invite and kick.
        /// </summary>
        private void UpdateUser()
        {
            if (mUser != null)
            {
                IsLocalUser = mMultiplayerManager.MultiplayerUser.Equals(mUser);
                mUserName.Value = mUser.Name;
                mIsReady.Value = mUser.IsReady;

                mCanInvite.Value = false;
                mCanAutoInvite.Value = false;
                mCanMatch.Value = false;
                mCanKick.Value = !IsLocalUser && mMultiplayerManager.IsHost;
                mCanMute.Value = !IsLocalUser && mMultiplayerManager.HasChat;
                mCanSetReady.Value = IsLocalUser;
                mCanShowProfile.Value = !IsLocalUser;
            }
            else
            {
                IsLocalUser = false;

                mUserName.Value = "";
                mIsReady.Value = false;

                // Empty slots offer invitation and matchmaking only to the host, because only the
                // host fills the lobby.
                mCanInvite.Value = mMultiplayerManager.IsHost;
                mCanAutoInvite.Value = mMultiplayerManager.IsHost;
                mCanMatch.Value = mMultiplayerManager.IsHost;
                mCanKick.Value = false;
                mCanMute.Value = false;
                mCanSetReady.Value = false;
                mCanShowProfile.Value = false;
            }

            // Listeners receive the slot's user, which is null for an empty slot.
            UserUpdated.Value?.Invoke(mUser);
        }
    }
}
