/*
 * Drives the top level of the settings menu, the list of categories. The constructor routes clicks
 * on the video, graphics, audio, gameplay and back buttons to the supplied actions and sets their
 * translated labels. Show(true) registers the options-close input action, which runs the back
 * action. It also subscribes to active-controller changes and applies the current controller type
 * at once. Show(false) undoes both. While the page is shown, focus follows the input device: mouse
 * and keyboard clear the selection, and a joystick keeps a selection, starting on the video
 * button.
 */
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using UnityEngine;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class SettingsPanelUIController : AnUIController
    {
        private readonly OptionsPanelView mView;
        private readonly IInputManager mInputManager;
        private readonly Action mBackAction;
        private IDisposable mInputActionDelegates;

        public SettingsPanelUIController(OptionsPanelView view, IInputManager inputManager, Action gotToVideo, Action goToGraphics, Action goToAudio, Action goToGameplay, Action backAction) : base(view.gameObject)
        {
            mView = view;
            mInputManager = inputManager;
            mBackAction = backAction;
            BindingRepository.Click(view.VideoButton.VideoButton, gotToVideo);
            BindingRepository.Click(view.GraphicsButton.GraphicsButton, goToGraphics);
            BindingRepository.Click(view.AudioButton.AudioButton, goToAudio);
            BindingRepository.Click(view.GameplayButton.GameplayButton, goToGameplay);
            BindingRepository.Click(view.BackButton.BackButton, backAction);
            view.VideoButton.Text.Text = LocalizationManager.Translate("Settings.Video.SettingsName");
            view.GraphicsButton.Text.Text = LocalizationManager.Translate("Settings.Graphics.SettingsName");
            view.AudioButton.Text.Text = LocalizationManager.Translate("Settings.Audio.SettingsName");
            view.GameplayButton.Text.Text = LocalizationManager.Translate("Settings.Gameplay.SettingsName");
            view.BackButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.BackButton");
            BindingRepository.Initialize();
        }

        /// <summary>
        /// Mouse and keyboard users need no highlighted element, so the selection is cleared;
        /// Joystick needs one to navigate.
        /// </summary>
        private void OnActiveControllerChanged(InputType type)
        {
            switch (type)
            {
                case InputType.Mouse:
                case InputType.Keyboard:
                    UnityEventSystem.Instance.SetSelectedUIElement(null);
                    break;
                case InputType.Joystick:
                    // An existing selection is kept unless it is missing or no longer active in
                    // the hierarchy, so gamepad focus is not reset every time the device switches.
                    if (UnityEventSystem.Instance.CurrentSelectedUIElement == null || !UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy)
                    {
                        UnityEventSystem.Instance.SetSelectedUIElement(mView.VideoButton.gameObject);
                    }
                    break;
            }
        }

        public override void Show(bool active)
        {
            base.Show(active);
            if (active)
            {
                // The returned handle is kept so Show(false) can unregister exactly this action.
                mInputActionDelegates = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, args =>
                {
                    mBackAction?.Invoke();
                }));

                mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
                // Applied once straight away, so focus matches the current device without waiting
                // for a change event.
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            }
            else
            {
                // Removing the handler here keeps repeated Show(true) calls from stacking
                // duplicate subscriptions.
                mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
                mInputActionDelegates?.Dispose();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Also unsubscribes here, in case the controller is disposed while still shown.
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
        }
    }
}
