/*
 * Builds the gameplay settings page as stepped left/right rows for autosave mode and auto-focus of
 * the character on select, plus voice language and controller enablement on non-console platforms
 * only. A row is created when IsValidForPlatform accepts its setting. Its buttons and the gamepad
 * horizontal action call the view model's Previous and Next methods. A binding writes the
 * translation of the current value's Loca key into the row's SelectedText. All rows and bindings
 * are registered in Init before BindingRepository.Initialize is called.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using System;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using UnityEngine;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class GameplaySettingsUIController : ASubSettingsUIController
    {
        private readonly IGameplaySettingsViewModel mGameplaySettingsViewModel;
        /// <summary>
        /// A row field stays null when its setting is skipped, and its binding is made only inside
        /// the same check, after the row exists.
        /// </summary>
        private OptionsLeftRightPanelView mEnabledAutosaveView;
        private OptionsLeftRightPanelView mAutoFocusCharacterView;
        private OptionsLeftRightPanelView mVoiceLanguageView;
        private OptionsLeftRightPanelView mTextLanguageView;
        private OptionsLeftRightPanelView mControllerEnabledView;

        public GameplaySettingsUIController(OptionsDetailsPanelView view, IUnityUIManager uiManager, IInputManager inputManager, IGameplaySettingsViewModel viewModel, IPlatform platform, Action backAction = null) :
            base(uiManager, inputManager, view, viewModel, platform, backAction)
        {
            mGameplaySettingsViewModel = viewModel;
            
            // Init runs after the typed view model is stored, since every row reads from it.
            // Initialize follows once all bindings are registered.
            Init();
            BindingRepository.Initialize();
        }

        private void Init()
        {
            if (IsValidForPlatform(mGameplaySettingsViewModel.Settings.EnableAutosave.ValidPlatforms, mGameplaySettingsViewModel.Settings.EnableAutosave.ValidHardwareversion))
            {
                // The view model methods are passed as the left and right actions, so a click or a
                // released horizontal input moves one mode back or forward.
                mEnabledAutosaveView = CreateLeftRightPanel(mGameplaySettingsViewModel.Settings.EnableAutosave.NameLocaId, mGameplaySettingsViewModel.Settings.EnableAutosave.TooltipLocaId, mGameplaySettingsViewModel.PreviousAutosaveMode, mGameplaySettingsViewModel.NextAutosaveMode);
                // Each value carries a Loca key, and the row shows its translation rather than the
                // raw value.
                BindingRepository.Bind(mGameplaySettingsViewModel.EnableAutosave, (value) => mEnabledAutosaveView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}");
            }

            if (IsValidForPlatform(mGameplaySettingsViewModel.Settings.AutoFocusCharacterOnSelect.ValidPlatforms, mGameplaySettingsViewModel.Settings.AutoFocusCharacterOnSelect.ValidHardwareversion))
            {
                mAutoFocusCharacterView = CreateLeftRightPanel(mGameplaySettingsViewModel.Settings.AutoFocusCharacterOnSelect.NameLocaId, mGameplaySettingsViewModel.Settings.AutoFocusCharacterOnSelect.TooltipLocaId, mGameplaySettingsViewModel.PreviousAutoFocusCharacterOnSelectMode, mGameplaySettingsViewModel.NextAutoFocusCharacterOnSelectMode);
                BindingRepository.Bind(mGameplaySettingsViewModel.AutoFocusCharacterOnSelect, (value) => mAutoFocusCharacterView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}");
            }

            // Console builds skip both rows before the platform check runs, so a setting's own
            // platform list cannot enable them there.
            if (!Application.isConsolePlatform)
            {
                if (IsValidForPlatform(mGameplaySettingsViewModel.Settings.VoiceLanguage.ValidPlatforms, mGameplaySettingsViewModel.Settings.VoiceLanguage.ValidHardwareversion))
                {
                    // Steps through voice languages the same way, showing the translated name of
                    // the current one.
                    mVoiceLanguageView = CreateLeftRightPanel(mGameplaySettingsViewModel.Settings.VoiceLanguage.NameLocaId, mGameplaySettingsViewModel.Settings.VoiceLanguage.TooltipLocaId, mGameplaySettingsViewModel.PreviousVoiceLanguage, mGameplaySettingsViewModel.NextVoiceLanguage);
                    BindingRepository.Bind(mGameplaySettingsViewModel.VoiceLanguage, (value) => mVoiceLanguageView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}");
                }
                
                if (IsValidForPlatform(mGameplaySettingsViewModel.Settings.ControllerEnabled.ValidPlatforms, mGameplaySettingsViewModel.Settings.ControllerEnabled.ValidHardwareversion))
                {
                    // Toggles controller support through the view model's Previous and Next
                    // methods, and the binding shows the translated state.
                    mControllerEnabledView = CreateLeftRightPanel(mGameplaySettingsViewModel.Settings.ControllerEnabled.NameLocaId, mGameplaySettingsViewModel.Settings.ControllerEnabled.TooltipLocaId, mGameplaySettingsViewModel.PreviousControllerEnabled, mGameplaySettingsViewModel.NextControllerEnabled);
                    BindingRepository.Bind(mGameplaySettingsViewModel.ControllerEnabled, (value) => mControllerEnabledView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}");
                }
            }
        }
    }
}
