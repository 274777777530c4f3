/*
 * Runs the whole settings menu as a stack of UI states. The category list
 * (SettingsPanelUIController) is the "Default" state. Each category page is its own state holding
 * one controller. Category buttons push their page's state, and each page's back action,
 * GoToDefaultState, pops back to the list. Show(true) pushes the default state and Show(false)
 * pops the top state. The pages' views are created inactive under the same parent as the main
 * view. On PS4 the video and graphics pages are not built and their buttons are hidden.
 */
using Dalvevio.Platform;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class SettingsUIController : AnUIController
    {
        private readonly OptionsPanelView mView;
        private readonly ISettingsViewModel mSettingsUIViewModel;
        private UIStateMachine mStateMachine;
        private MainMenuUIState mSettingsState;
        private MainMenuUIState mVideoSettingsState;
        private MainMenuUIState mGraphicsSettingsState;
        private MainMenuUIState mAudioSettingsState;
        private MainMenuUIState mGameplaySettingsState;
        private readonly AnUIController mVideoSettingsUIController;
        private readonly AnUIController mGraphicsSettingsUIController;
        private readonly AnUIController mAudioSettingsUIController;
        private readonly AnUIController mGameplaySettingsUIController;
        private readonly AnUIController mSettingsPanelUIController;

        public SettingsUIController(IPlatform platform, OptionsPanelView view, IUnityUIManager uiManager, IInputManager inputManager, ISettingsViewModel settingsUIViewModel, Action backAction = null) : base(view.gameObject)
        {
            mView = view;
            mSettingsUIViewModel = settingsUIViewModel;

            // The lambdas read the state fields only when a button is clicked. That matters
            // because the states are created later in SetupStateMachine; passing the fields
            // directly here would pass null.
            mSettingsPanelUIController = new SettingsPanelUIController(view, inputManager, () => PushState(mVideoSettingsState), () => PushState(mGraphicsSettingsState), () => PushState(mAudioSettingsState), () => PushState(mGameplaySettingsState), backAction);

            // Compares the platform name with the string "PS4"; every other platform gets the
            // video and graphics pages.
            if (platform.PlatformName != "PS4")
            {
                OptionsDetailsPanelView videoSettingsView = new OptionsDetailsPanelView();
                // Each page view starts inactive and is parented next to the main options view, so
                // it shares that container without showing until it is used.
                videoSettingsView.gameObject.SetActive(false);
                videoSettingsView.gameObject.transform.SetParent(view.gameObject.transform.parent, false);
                // GoToDefaultState is passed as each page's back action, so leaving a page pops it
                // off the stack.
                mVideoSettingsUIController = new VideoSettingsUIController(videoSettingsView, uiManager, inputManager, mSettingsUIViewModel.VideoSettingsViewModel, platform, GoToDefaultState);

                OptionsDetailsPanelView graphicsView = new OptionsDetailsPanelView();
                graphicsView.gameObject.SetActive(false);
                graphicsView.gameObject.transform.SetParent(view.gameObject.transform.parent, false);
                mGraphicsSettingsUIController = new GraphicsSettingsUIController(graphicsView, uiManager, inputManager, mSettingsUIViewModel.GraphicsSettingsViewModel, platform, GoToDefaultState);
            }
            else
            {
                view.VideoButton.gameObject.SetActive(false);
                view.GraphicsButton.gameObject.SetActive(false);
            }

            OptionsDetailsPanelView audioView = new OptionsDetailsPanelView();
            audioView.gameObject.SetActive(false);
            audioView.gameObject.transform.SetParent(view.gameObject.transform.parent, false);
            mAudioSettingsUIController = new AudioSettingsUIController(audioView, uiManager, inputManager, mSettingsUIViewModel.AudioSettingsViewModel, platform, GoToDefaultState);

            OptionsDetailsPanelView gameplayView = new OptionsDetailsPanelView();
            gameplayView.gameObject.SetActive(false);
            gameplayView.gameObject.transform.SetParent(view.gameObject.transform.parent, false);
            mGameplaySettingsUIController = new GameplaySettingsUIController(gameplayView, uiManager, inputManager, mSettingsUIViewModel.GameplaySettingsViewModel, platform, GoToDefaultState);
            // Forces an immediate layout pass on the main view, so changes such as hidden buttons
            // are laid out now rather than on a later layout update.
            LayoutRebuilder.ForceRebuildLayoutImmediate(view.gameObject.transform as RectTransform);


            SetupStateMachine();
            BindingRepository.Initialize();
        }

        /// <summary>
        /// Each state is filled with its single controller through a collection initializer, so it
        /// runs in the constructor after every controller field is set. The machine's Init runs
        /// only after all five states are registered.
        /// </summary>
        private void SetupStateMachine()
        {
            mStateMachine = new UIStateMachine("Settings");

            mSettingsState = new MainMenuUIState("Default")
            {
                mSettingsPanelUIController
            };

            mVideoSettingsState = new MainMenuUIState("Video Settings")
            {
                mVideoSettingsUIController
            };

            mGraphicsSettingsState = new MainMenuUIState("Graphics Settings")
            {
                mGraphicsSettingsUIController
            };

            mAudioSettingsState = new MainMenuUIState("Audio Settings")
            {
                mAudioSettingsUIController
            };

            mGameplaySettingsState = new MainMenuUIState("Gameplay Settings")
            {
                mGameplaySettingsUIController
            };

            mStateMachine.Register(mSettingsState);
            mStateMachine.Register(mVideoSettingsState);
            mStateMachine.Register(mGraphicsSettingsState);
            mStateMachine.Register(mAudioSettingsState);
            mStateMachine.Register(mGameplaySettingsState);
            mStateMachine.Init();
        }

        public override void Show(bool active)
        {
            base.Show(active);

            if (active)
            {
                // Opening the menu always starts on the category list.
                PushState(mSettingsState);
            }
            else
            {
                mStateMachine.PopState();
            }
        }

        private void GoToDefaultState()
        {
            mStateMachine.PopState();
        }

        private void PushState(MainMenuUIState state)
        {
            mStateMachine.PushState(state);
        }

        public override void Dispose()
        {
            // The state machine is disposed before base.Dispose.
            mStateMachine.Dispose();
            base.Dispose();
        }
    }
}
