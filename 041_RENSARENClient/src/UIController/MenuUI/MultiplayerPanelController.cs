/*
 * Connects the multiplayer menu panel to its view model and turns view-model state into callbacks
 * supplied by the caller. The constructor translates the button captions and wires clicks to
 * HostGame, FindMatch and Back. It also binds busy, matchmaking and load-game availability to the
 * loading overlay, the matchmaking display and the load button. Once the view model reports a
 * lobby, its game type picks which of the three host or join callbacks runs. While the panel is
 * shown, it follows input-device changes to keep joystick focus on a visible element, and hiding
 * or disposing the panel detaches that handler.
 */
#region

using System;
using RENSAREN.Client.UIController.StateMachine;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;

#endregion

namespace RENSAREN.Client.UIController.MenuUI
{
    public class MultiplayerPanelController : AnUIController
    {
        private readonly Action mBackToMainMenuAction;
        /// <summary>
        /// Receives the busy flag together with a fixed label string from the IsBusy binding.
        /// </summary>
        private readonly Action<bool, string> mShowLoading;
        private readonly Action<bool> mShowMatchmaking;
        private readonly Action mHostNewGame;
        private readonly Action mHostExistingGame;
        private readonly Action mJoinGame;
        private readonly MultiplayerPanelView mView;
        private readonly IInputManager mInputManager;
        private readonly IMultiplayerPanelViewModel mViewModel;
        private readonly ISavegamePanelViewModel mLoadGameViewModel;

        public MultiplayerPanelController(MultiplayerPanelView view, IMainMenuViewModel mainMenuViewModel, IInputManager inputManager, Action hostNewGame, Action hostExistingGame, Action joinGame, Action backToMainMenu, Action<bool, string> showLoading, Action<bool> showMatchmaking) : base(view.gameObject)
        {
            mView = view;
            mInputManager = inputManager;
            mViewModel = mainMenuViewModel.MultiplayerPanel;
            mLoadGameViewModel = mainMenuViewModel.LoadGameViewModel;
            mHostNewGame = hostNewGame;
            mHostExistingGame = hostExistingGame;
            mJoinGame = joinGame;
            mBackToMainMenuAction = backToMainMenu;
            mShowLoading = showLoading;
            mShowMatchmaking = showMatchmaking;

            mView.NewGameButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.HostNewGameButton");
            mView.LoadGameButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.HostLoadGameButton");
            mView.BackButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.BackButton");
            mView.FindMatch.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.JoinGameButton");
            // The flag passed to HostGame picks the game type: true here for a new game, false on
            // the load button for an existing save.
            BindingRepository.Click(mView.NewGameButton.JANButton, () => { mViewModel.HostGame(true); });
            // The load button is clickable only while the load-game view model reports itself
            // enabled.
            BindingRepository.Bind(mLoadGameViewModel.IsEnabled, mView.LoadGameButton.JANButton.Interactable());
            BindingRepository.Click(mView.LoadGameButton.JANButton, () => { mViewModel.HostGame(false); });
            BindingRepository.Bind(mViewModel.IsMatchmaking, mShowMatchmaking);
            // Adapts the one-argument busy binding to the two-argument loading callback.
            BindingRepository.Bind(mViewModel.IsBusy, value => { mShowLoading(value, "State: MultiplayerPanelViewModel busy"); });
            BindingRepository.Click(mView.FindMatch.JANButton, () => { mViewModel.FindMatch(); });
            BindingRepository.Click(mView.BackButton.JANButton, OnBackButton);
            // Runs whenever either value changes, but acts only when a lobby exists. A game type
            // other than the three listed does nothing, and each callback is skipped if it is
            // null.
            BindingRepository.MultiValue(mViewModel.HasLobby, mViewModel.GameType, (lobby, gameType) =>
            {
                if (lobby)
                {
                    switch (gameType)
                    {
                        case MultiplayerGameType.NewGame:
                            mHostNewGame?.Invoke();
                            break;
                        case MultiplayerGameType.ExistingGame:
                            mHostExistingGame?.Invoke();
                            break;
                        case MultiplayerGameType.JoinGame:
                            mJoinGame?.Invoke();
                            break;
                    }
                }
            });
            // Runs once, after every binding above has been registered.
            BindingRepository.Initialize();
        }

        private void OnBackButton()
        {
            // The view model is told to go back before control returns to the main menu.
            mViewModel.Back();
            mBackToMainMenuAction();
        }

        private void OnActiveControllerChanged(InputType type)
        {
            switch (type)
            {
                case InputType.Mouse:
                    // With the mouse active, the selection is cleared so that no button stays
                    // highlighted.
                    UnityEventSystem.Instance.SetSelectedUIElement(null);
                    break;
                case InputType.Joystick:
                    // A joystick needs a selected element. The current one is kept if it still
                    // exists and is active in the hierarchy; otherwise focus falls back to the
                    // new-game button.
                    if (UnityEventSystem.Instance.CurrentSelectedUIElement == null ||
                        !UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy)
                    {
                        UnityEventSystem.Instance.SetSelectedUIElement(mView.NewGameButton.gameObject);
                    }

                    break;
            }
        }

        public override void Show(bool active)
        {
            base.Show(active);
            if (active)
            {
                // The find-match button is hidden whenever IsPlayTogether is true.
                mView.FindMatch.gameObject.SetActive(!mViewModel.IsPlayTogether);
                mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
                // The handler is applied at once for the last active device, so focus is correct
                // without waiting for the next device change.
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            }
            else
            {
                mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Detaches the handler here too, which covers disposal while the panel is still shown.
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
        }
    }
}
