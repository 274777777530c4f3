/*
 * Declares the gameplay settings page: the GameplaySettings object and five observable entries for
 * autosave, focusing a character on select, voice language, text language and controller use. Each
 * entry has a Next and a Previous call, so the view steps through a definition's entries instead
 * of setting a value directly. Apply, dismiss and restore-default calls come from
 * ISubSettingsViewModel.
 */
#region Using Directives

using RENSAREN.Client.Settings;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IGameplaySettingsViewModel : ISubSettingsViewModel
    {
        GameplaySettings Settings { get; }

        IObservableVariable<SettingsEnabledDefinition.Entry> EnableAutosave { get; }
        IObservableVariable<SettingsEnabledDefinition.Entry> AutoFocusCharacterOnSelect { get; }

        IObservableVariable<LanguageDefinition.Entry> VoiceLanguage { get; }
        IObservableVariable<LanguageDefinition.Entry> TextLanguage { get; }

        IObservableVariable<ControllerEnabledDefinition.Entry> ControllerEnabled { get; }

        void NextAutosaveMode();
        void PreviousAutosaveMode();

        void NextAutoFocusCharacterOnSelectMode();
        void PreviousAutoFocusCharacterOnSelectMode();

        void NextVoiceLanguage();
        void PreviousVoiceLanguage();

        void NextTextLanguage();
        void PreviousTextLanguage();

        void NextControllerEnabled();
        void PreviousControllerEnabled();
    }
}
