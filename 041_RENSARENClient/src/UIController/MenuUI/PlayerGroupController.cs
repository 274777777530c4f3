/*
 * Builds one player slot of the multiplayer lobby: name, color, ready state and action buttons
 * whose visibility follows the view model's capability flags. Invite, auto-invite, matchmaking and
 * profile buttons are cloned from a hidden text-button template. Mute, kick and ready use elements
 * already in the view. Clicks and toggles go straight to the view model. The layout is rebuilt
 * when the user updates or when the auto-invite button changes visibility, and the owner is then
 * notified through UpdateLayout. Dispose destroys the slot's GameObject.
 */
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using System;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.UnityCommons.Input;
using static RENSAREN.Client.UserInterface.MainMenuUIView.MultiplayerLobbyPanelView.PlayerManagementPanelView;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class PlayerGroupController : AnUIController
    {
        private readonly PlayerGroupView mView;
        private readonly IPlayerGroupViewModel mViewModel;
        private readonly IMultiplayerLobbyViewModel mLobbyViewModel;
		/// <summary>
		/// Kept because its visibility depends on two bindings and is worked out in
		/// UpdateAutoInvite.
		/// </summary>
		private GameObject mAutoInviteButton;

		/// <summary>
		/// Raised while the ready toggle is set from the view model, so the toggle handler does not
		/// echo the value back through SetReady.
		/// </summary>
		private bool mBlockUserInput;

		/// <summary>
		/// Invoked by UpdateAutoInvite after the auto-invite button's visibility changes, so the
		/// owner can adjust its own layout.
		/// </summary>
		public Action UpdateLayout;

		/// <summary>
		/// Holds the ready, mute, kick and profile objects only; the invite, auto-invite and match
		/// buttons are never added.
		/// </summary>
		private List<GameObject> mButtons;
        public List<GameObject> Buttons
        {
            get { return mButtons; }
        }

        public PlayerGroupController(PlayerGroupView view, IPlayerGroupViewModel viewModel, IMultiplayerLobbyViewModel lobbyViewModel, IPlatform platform) : base(view.gameObject)
        {
            mView = view;
            mViewModel = viewModel;
            mLobbyViewModel = lobbyViewModel;

            mButtons = new List<GameObject>();

            // UserIndex is used directly as a zero-based index into the lobby's color and id-text
            // tables.
            mView.UserColor.ColorId = MultiplayerLobbyPanelController.UserColors[mViewModel.UserIndex];
            mView.UserId.Text = LocalizationManager.Translate(MultiplayerLobbyPanelController.UserIdLocalizationIDs[mViewModel.UserIndex]);

            // The template stays hidden; only the activated clones below are shown.
            mView.ButtonText.gameObject.SetActive(false);
            
            PlayerGroupView.ButtonTextView inviteButton = new PlayerGroupView.ButtonTextView(mView.ButtonText.CloneAndActivate());
            PlayerGroupView.ButtonTextView autoInviteButton = new PlayerGroupView.ButtonTextView(mView.ButtonText.CloneAndActivate()); mAutoInviteButton = autoInviteButton.gameObject;
            PlayerGroupView.ButtonTextView matchButton = new PlayerGroupView.ButtonTextView(mView.ButtonText.CloneAndActivate());
            PlayerGroupView.ButtonTextView profileButton = new PlayerGroupView.ButtonTextView(mView.ButtonText.CloneAndActivate());

            PlayerGroupView.ToggleImageView muteButton = mView.ToggleImage;
            PlayerGroupView.ButtonImageView kickButton = mView.ButtonImage;
            PlayerGroupView.ToggleTextView setReadyButton = mView.ToggleText;            

            inviteButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.InvitePlayer");
            autoInviteButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.InviteAutoPlayer");
            matchButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.Matchmaking");
            setReadyButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.Ready");
            // The platform name picks the profile label key. Any name other than the first two
            // gets the third key.
            if (platform.PlatformName == "XboxOne")
            {
                profileButton.Text.Text = LocalizationManager.Translate("XboxOne.MainMenu.MultiplayerCoopPanel.ShowProfile");
            }
            else if(platform.PlatformName == "PS4")
            {
                profileButton.Text.Text = LocalizationManager.Translate("PS4.MainMenu.MultiplayerCoopPanel.ShowProfile");
            }
            else
            {
                profileButton.Text.Text = LocalizationManager.Translate("Steam.MainMenu.MultiplayerCoopPanel.ShowProfile");
            }

            // ShowReady is read once here and again inside the CanSetReady binding below.
            mView.ReadyState.gameObject.SetActive(mViewModel.ShowReady);

            BindingRepository.Bind(mViewModel.UserName, (string value) =>
            {
                mView.UserName.Text = value;
            });

            BindingRepository.Bind(mViewModel.IsReady, (bool value) =>
            {
                // Enables the ready indicator component, while its GameObject stays active or
                // inactive per ShowReady.
                mView.ReadyState.enabled = value;

                mBlockUserInput = true;
                setReadyButton.JANToggle.isOn = value;
                mBlockUserInput = false;
            });
                        
            BindingRepository.Bind(mViewModel.CanInvite, (bool value) =>
            {
                inviteButton.gameObject.SetActive(value);
            });

            BindingRepository.Bind(mLobbyViewModel.AutoInviteUser, (MultiplayerUser value) =>
            {
                UpdateAutoInvite();
            });

            BindingRepository.Bind(mViewModel.CanAutoInvite, (bool value) =>
            {
                UpdateAutoInvite();
            });

            BindingRepository.Bind(mViewModel.CanMatch, (bool value) =>
            {
                matchButton.gameObject.SetActive(value);
            });

            BindingRepository.Bind(mViewModel.CanKick, (bool value) =>
            {
                kickButton.gameObject.SetActive(value);
            });

            BindingRepository.Bind(mViewModel.CanMute, (bool value) =>
            {
                muteButton.gameObject.SetActive(value);
            });

            BindingRepository.Bind(mViewModel.CanSetReady, (bool value) =>
            {
                // The ready toggle is visible only when CanSetReady and ShowReady are both true.
                setReadyButton.gameObject.SetActive(value && mViewModel.ShowReady);
            });

            BindingRepository.Bind(mViewModel.CanShowProfile, (bool value) =>
            {
                profileButton.gameObject.SetActive(value);
            });

            BindingRepository.Click(inviteButton.JANButton, mViewModel.Invite);
            BindingRepository.Click(autoInviteButton.JANButton, mViewModel.AutoInvite);
            BindingRepository.Click(matchButton.JANButton, mViewModel.Match);
            
            // Rebuilds the layout at once so the slot resizes for the updated user's data.
            BindingRepository.BindAction(mViewModel.UserUpdated, (MultiplayerUser value) =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(mView.gameObject.GetComponent<RectTransform>());
            });
            
            BindingRepository.Toggle(setReadyButton.JANToggle, (value) =>
            {
                if (!mBlockUserInput)
                {
                    mViewModel.SetReady(value);
                }
            });
            BindingRepository.Toggle(muteButton.JANToggle, mViewModel.Mute);
            BindingRepository.Click(kickButton.JANButton, mViewModel.KickUser);
            BindingRepository.Click(profileButton.JANButton, mViewModel.ShowProfile);

            mButtons.Add(setReadyButton.gameObject);
            mButtons.Add(muteButton.gameObject);
            mButtons.Add(kickButton.gameObject);
            mButtons.Add(profileButton.gameObject);

            BindingRepository.Initialize();
        }

        /// <summary>
        /// Destroys the view object itself, so the slot is removed from the UI, not just unbound.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            UnityEngine.Object.Destroy(mView.gameObject);
        }

        private void UpdateAutoInvite()
        {
            // Visible only when auto-invite is allowed and a target user exists. For example,
            // CanAutoInvite true with AutoInviteUser null keeps the button hidden.
            bool canAutoInvite = mViewModel.CanAutoInvite.Value && mLobbyViewModel.AutoInviteUser.Value != null;
            // Comparing with activeSelf limits the rebuild and callback to real changes. The clone
            // starts active, so the first false result hides it and triggers one rebuild.
            if (mAutoInviteButton.activeSelf != canAutoInvite)
            {
                mAutoInviteButton.SetActive(canAutoInvite);
                LayoutRebuilder.ForceRebuildLayoutImmediate(mView.gameObject.GetComponent<RectTransform>());
                UpdateLayout?.Invoke();
            }
        }
    }
}
