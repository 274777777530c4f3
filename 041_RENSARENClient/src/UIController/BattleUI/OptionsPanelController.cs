/*
 * Drives the main page of the in-battle options overlay, the page with Load, Save, Settings,
 * Multiplayer, Restart, Back to main menu and Continue buttons. The constructor sets localized
 * captions, ties each button's interactable state to view-model values and routes clicks to
 * callbacks supplied by the owner. Show registers the close input action, and in multiplayer games
 * a multiplayer action and its glyph, each time the panel becomes visible, and releases the input
 * actions again when hidden. Team and input-device changes are handled through events that Dispose
 * unsubscribes.
 */
#region

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using RENSAREN.Client.Audio;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UIController.Misc;
using RENSAREN.Client.UIController.OptionsUI;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Input.UINavigation;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using RENSAREN.Client.Multiplayer;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using UnityEngine.UI;
using RENSAREN.Client.ViewModels;
using Transform = UnityEngine.Transform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

#endregion

namespace RENSAREN.Client.UIController.BattleUI
{
	public class OptionsPanelController : AnUIController
	{
		private readonly OptionsOverlayPanelView.OptionsPanelView mView;

		private readonly ISelection mSelection;

		private readonly IOptionsMenuViewModel mViewModel;
		private readonly IInputManager mInputManager;
		/// <summary>
		/// Input actions registered by Show(true); non-null means they are currently registered,
		/// and hiding or disposing releases them and sets this back to null.
		/// </summary>
		private IDisposable mInputActionList;
		/// <summary>
		/// May be null; it is both the Continue button's click target and the close input action's
		/// handler.
		/// </summary>
		[CanBeNull]
		private readonly Action mCloseOptionsMenu;
		private readonly Action mOpenMultiplayerPanel;
		/// <summary>
		/// Glyph for the multiplayer action, created at most once, on the first show in a
		/// multiplayer game, and kept across hide and show until Dispose.
		/// </summary>
		private IDisposable mGlyphBindings;

		public OptionsPanelController(OptionsOverlayPanelView.OptionsPanelView view, ISelection selection, IOptionsMenuViewModel viewModel, IInputManager inputManager, string buildVersion, IGameworldInstance gameworldInstance,
										[CanBeNull]Action closeOptionsMenu, [NotNull]Action openSaveGamePanel, [NotNull]Action openLoadGamePanel, [NotNull]Action openMultiplayerPanel,
										[NotNull] Action openSettingsPanel, [NotNull]Action restartLevel)
		: base(view.gameObject)
		{
			mView = view;
			mSelection = selection;
			mViewModel = viewModel;
			mInputManager = inputManager;
			mCloseOptionsMenu = closeOptionsMenu;
			mView.BuildRevision.Text.Text = buildVersion;
			mOpenMultiplayerPanel = openMultiplayerPanel;

			mView.LoadButton.Text.Text = LocalizationManager.Translate("OptionsOverlayPanel.LoadButton.Caption");
			mView.SaveButton.Text.Text = LocalizationManager.Translate("OptionsOverlayPanel.SaveButton.Caption");
			mView.SettingsButton.Text.Text = LocalizationManager.Translate("OptionsOverlayPanel.SettingsButton.Caption");
			mView.MultiplayerButton.Text.Text = LocalizationManager.Translate("OptionsOverlayPanel.MultiplayerButton.Caption");
			mView.BackToMainMenuButton.Text.Text = LocalizationManager.Translate("OptionsOverlayPanel.BackToMainMenuButton.Caption");
			mView.CloseButton.Text.Text = LocalizationManager.Translate("Misc.Continue");
			mView.RestartButton.Text.Text = LocalizationManager.Translate("Menu.RestartLevel");

			// Load is clickable only when savegames are enabled, the game is not multiplayer and
			// the load view model reports enabled; IsSavegameEnabled and IsMultiplayerGame are
			// read only when this bound value changes.
			BindingRepository.Bind(mViewModel.LoadGameViewModel.IsEnabled, value => mView.LoadButton.JANButton.interactable = mViewModel.IsSavegameEnabled && !mViewModel.IsMultiplayerGame && value);
			BindingRepository.Bind(mViewModel.SaveGameViewModel.IsEnabled, value => mView.SaveButton.JANButton.interactable = mViewModel.IsSavegameEnabled && !mViewModel.IsMultiplayerGame && value);
			// Restart is clickable only if the level was not loaded from a savegame, the game is
			// not multiplayer and the current level is not the world map.
			BindingRepository.Bind(gameworldInstance.CurrentLevelLoadedFromSavegame, value => mView.RestartButton.JANButton.interactable = (!value && !mViewModel.IsMultiplayerGame && !gameworldInstance.LevelInformations.IsWorldMap));

            mView.SettingsButton.JANButton.interactable = true;
			mView.SaveButton.JANButton.interactable = mViewModel.IsSavegameEnabled;
			mView.MultiplayerButton.JANButton.interactable = true;

			// Clicks only forward to the owner's callbacks, which change the owner's panel state
			// or restart the level.
			BindingRepository.Click(mView.LoadButton.JANButton, openLoadGamePanel);
			BindingRepository.Click(mView.SaveButton.JANButton, openSaveGamePanel);
			BindingRepository.Click(mView.MultiplayerButton.JANButton, mOpenMultiplayerPanel);
			BindingRepository.Click(mView.SettingsButton.JANButton, openSettingsPanel);
			// No follow-up action is passed, so quitting here loads nothing afterwards.
			BindingRepository.Click(mView.BackToMainMenuButton.JANButton, () => mViewModel.QuitCampaign(null));
			BindingRepository.Click(mView.CloseButton.JANButton, closeOptionsMenu);
			BindingRepository.Click(mView.RestartButton.JANButton, restartLevel);

			// The Multiplayer button shows only with more than one player: 1 player hides it, 2
			// show it.
			BindingRepository.Bind(mViewModel.NumberOfPlayers, number => mView.MultiplayerButton.gameObject.SetActive(number > 1));

			BindingRepository.Initialize();

			// Both handlers are removed again in Dispose.
			mSelection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;
			mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
		}

		/// <summary>
		/// Ignored while this controller is inactive. On a joystick it makes sure some visible
		/// element is selected so gamepad navigation has a starting point; on the mouse it clears
		/// the selection; other input types change nothing.
		/// </summary>
		private void OnActiveControllerChanged(InputType type)
		{
			if (!IsControllerActive)
			{
				return;
			}

			switch (type)
			{
				case InputType.Joystick:
					// Falls back to the Continue button when nothing is selected or the selected
					// object has been deactivated.
					if (UnityEventSystem.Instance.CurrentSelectedUIElement == null || !UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy)
					{
						UnityEventSystem.Instance.SetSelectedUIElement(mView.CloseButton.JANButton.gameObject);
					}
					break;
				case InputType.Mouse:
					UnityEventSystem.Instance.SetSelectedUIElement(null);
					break;
			}
		}

		private void OnActiveTeamChanged(object sender, EventArgs e)
		{
			// Same rule as the Save binding, plus the team that just became active must be
			// controlled by the player.
			mView.SaveButton.JANButton.interactable = (mViewModel.IsSavegameEnabled && !mViewModel.IsMultiplayerGame && mSelection.ActiveTeam.IsControlledByPlayer);
		}

		/// <summary>
		/// Showing shows the base object and then sets up input; hiding releases the input actions
		/// so they are not live while the panel is hidden.
		/// </summary>
		public override void Show(bool active)
		{
			base.Show(active);

			if (active)
			{
				// Skips registering when actions are already registered, so showing twice without
				// hiding does not register them twice.
				if (mInputActionList == null)
				{
					var list = new List<InputActionDelegate>
					{
                        new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, e => mCloseOptionsMenu())
                    };
                    
                    if (mViewModel.IsMultiplayerGame)
                    {
                        // The player count is checked again when the action fires, since it can
                        // change after the action was registered.
                        list.Add(new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMultiplayer, e =>
						{
							if (mViewModel.NumberOfPlayers.Value > 1)
							{
								mOpenMultiplayerPanel();
							}
						}));

                        if (mGlyphBindings == null)
                        {
                            mGlyphBindings = mInputManager.Glyphs.Bind( UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.OptionsMenu_OptionsMultiplayer, mView.MultiplayerButton.GlyphAnchor));
                        }
					}

					mInputActionList = mInputManager.Register(list.ToArray());
                    
				}
                // Refreshes Multiplayer button visibility on each show, using the same
                // more-than-one-player rule as the binding.
                mView.MultiplayerButton.gameObject.SetActive(mViewModel.NumberOfPlayers.Value > 1);
                // Applies the current device's selection rule right away instead of waiting for a
                // device change.
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            }
            else
			{
				mInputActionList?.Dispose();
				mInputActionList = null;
			}
		}

		/// <summary>
		/// Unsubscribes events and releases input actions and glyphs before base cleanup.
		/// </summary>
		public override void Dispose()
		{
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
			mSelection.ActiveTeam.OnActiveTeamChanged -= OnActiveTeamChanged;
			mInputActionList?.Dispose();
			mInputActionList = null;
            mGlyphBindings?.Dispose();
            mGlyphBindings = null;
			base.Dispose();
		}
	}
}
