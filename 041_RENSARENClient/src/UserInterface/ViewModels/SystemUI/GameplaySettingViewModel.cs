/*
 * Holds the gameplay options on the settings screen (autosave, auto-focus on select, voice and
 * text language, controller mode) as entries picked from fixed definition lists, so the UI can
 * bind to them. SetValues turns the stored raw values into entries by matching each entry's Type,
 * and the Next/Previous methods step through the lists cyclically, wrapping at both ends. Apply
 * writes each entry's Type back into the shared settings. Only off console platforms does it also
 * store the languages and controller choice, switch the voice language, reload lip sync files and
 * enable or disable the controller. The constructor loads and applies without saving,
 * RestoreDefault applies and saves, and DismissChanges only reloads the working values.
 */
using System;
using System.Linq;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.Client.Settings;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    /// <summary>
    /// encapsulates ViewModel for GameplaySettings
    /// </summary>
    public class GameplaySettingViewModel : IGameplaySettingsViewModel, ISubSettingsViewModel
    {
        private readonly ISettingsSystem mSettingsSystem;

        /// <summary>
        /// Working copies bound to the UI; each holds a definition entry rather than the raw stored
        /// value, and Apply stores the entry's Type.
        /// </summary>
        private readonly ObservableVariable<SettingsEnabledDefinition.Entry> mEnableAutosave = new ObservableVariable<SettingsEnabledDefinition.Entry>();
        private readonly ObservableVariable<SettingsEnabledDefinition.Entry> mAutoFocusCharacterOnSelect = new ObservableVariable<SettingsEnabledDefinition.Entry>();
        private readonly ObservableVariable<LanguageDefinition.Entry> mVoiceLanguage = new ObservableVariable<LanguageDefinition.Entry>();
        private readonly ObservableVariable<LanguageDefinition.Entry> mTextLanguage = new ObservableVariable<LanguageDefinition.Entry>();
        private readonly ObservableVariable<ControllerEnabledDefinition.Entry> mControllerEnabled = new ObservableVariable<ControllerEnabledDefinition.Entry>();

        /// <summary>
        /// Platform whose name selects the lip sync files, and input manager that Apply uses to
        /// switch controller input on or off.
        /// </summary>
        private IPlatform mPlatform;
        private IInputManager mInputManager;

        /// <summary>
        /// initializes the view model with the data from the given settings file.
        /// </summary>
        /// <param name="settingsSystem">settings file.</param>
        /// <param name="platform"></param>
        /// /// <param name="inputManager"></param>
        public GameplaySettingViewModel(ISettingsSystem settingsSystem, IPlatform platform, IInputManager inputManager)
        {
            mSettingsSystem = settingsSystem;
            mPlatform = platform;
            mInputManager = inputManager;

            // Runs Apply without saving so the voice language and controller mode match the stored
            // settings from the start.
            SetValues(mSettingsSystem.Settings);
            Apply(false);
        }

        private void SetValues(SettingsScriptableObject settings)
        {
            // Each entry is the first whose Type equals the stored value. Voice language is looked
            // up in the settings' AvailableVoiceLanguages list, while the other four use the
            // static Entries arrays of their definitions.
            mEnableAutosave.Value = SettingsEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.GameplaySettings.EnableAutosave.Value);
            mAutoFocusCharacterOnSelect.Value = SettingsEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.GameplaySettings.AutoFocusCharacterOnSelect.Value);
            mVoiceLanguage.Value = settings.GameplaySettings.AvailableVoiceLanguages.FirstOrDefault(e => e.Type == settings.GameplaySettings.VoiceLanguage.Value);
            mTextLanguage.Value = LanguageDefinition.Entries.FirstOrDefault(e => e.Type == settings.GameplaySettings.TextLanguage.Value);
            mControllerEnabled.Value = ControllerEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.GameplaySettings.ControllerEnabled.Value);
        }

        #region ISubSettingsViewModel

        public string SettingName
        {
            get
            {
                return mSettingsSystem.Settings.GameplaySettings.SettingName;
            }
        }

        public void Apply(bool save)
        {
            mSettingsSystem.Settings.GameplaySettings.EnableAutosave.Value = mEnableAutosave.Value.Type;
            mSettingsSystem.Settings.GameplaySettings.AutoFocusCharacterOnSelect.Value = mAutoFocusCharacterOnSelect.Value.Type;

            // On console platforms only autosave and auto-focus are written; the language and
            // controller choices are neither stored nor applied here.
            if (!Application.isConsolePlatform)
            {
                mSettingsSystem.Settings.GameplaySettings.VoiceLanguage.Value = mVoiceLanguage.Value.Type;
                mSettingsSystem.Settings.GameplaySettings.TextLanguage.Value = mTextLanguage.Value.Type;
                mSettingsSystem.Settings.GameplaySettings.ControllerEnabled.Value = mControllerEnabled.Value.Type;

                // Keeps the previous voice language so lip sync files are reloaded only when the
                // language actually changes.
                string oldLanguage = LocalizationManager.Instance.VoiceLanguage;
                // The voice language is handed to the LocalizationManager as the string form of
                // the entry's Type.
                LocalizationManager.Instance.VoiceLanguage = mVoiceLanguage.Value.Type.ToString();

                if (oldLanguage != LocalizationManager.Instance.VoiceLanguage)
                {
                   // Lip sync files load in a coroutine started on the campaign runtime platform's
                   // coroutine service, for this platform's name.
                   RuntimePlatforms.CampaignRuntimePlatform.Instance.CoroutineService.StartCoroutine(LocalizationManager.Instance.LoadLipSyncFiles(mPlatform.PlatformName));
                }

                // Controller input is enabled only when the Controller type is chosen, and
                // disabled for any other entry.
                mInputManager.EnableController(mControllerEnabled.Value.Type == ControllerEnabledDefinition.DefinitionType.Controller);
            }

            // Without save the new values stay in the in-memory settings only.
            if (save)
            {
                mSettingsSystem.Save();
            }
        }

        /// <summary>
        /// Resets the working values from the stored settings without calling Apply, so nothing is
        /// written and neither localization nor input is touched.
        /// </summary>
        public void DismissChanges()
        {
            SetValues(mSettingsSystem.Settings);
        }

        public void RestoreDefault()
        {
            SetValues(mSettingsSystem.DefaultSettings);
            // Defaults are applied and stored at once.
            Apply(true);
        }

        #endregion

        #region IGameplaySettingsViewModel

        public GameplaySettings Settings
        {
            get
            {
                return mSettingsSystem.Settings.GameplaySettings;
            }
        }

        public IObservableVariable<SettingsEnabledDefinition.Entry> EnableAutosave
        {
            get
            {
                return mEnableAutosave;
            }
        }

        public IObservableVariable<ControllerEnabledDefinition.Entry> ControllerEnabled
        {
            get
            {
                return mControllerEnabled;
            }
        }

        public IObservableVariable<SettingsEnabledDefinition.Entry> AutoFocusCharacterOnSelect
        {
            get
            {
                return mAutoFocusCharacterOnSelect;
            }
        }

        public IObservableVariable<LanguageDefinition.Entry> VoiceLanguage
        {
            get
            {
                return mVoiceLanguage;
            }
        }

        public IObservableVariable<LanguageDefinition.Entry> TextLanguage
        {
            get
            {
                return mTextLanguage;
            }
        }

        /// <summary>
        /// Only the working value changes; the setting takes effect when Apply runs.
        /// </summary>
        public void NextAutosaveMode()
        {
            int index = NextEnabledDefinition(mEnableAutosave.Value);

            mEnableAutosave.Value = SettingsEnabledDefinition.Entries[index];
        }

        public void PreviousAutosaveMode()
        {
            int index = PreviousEnabledDefinition(mEnableAutosave.Value);

            mEnableAutosave.Value = SettingsEnabledDefinition.Entries[index];
        }

        public void NextAutoFocusCharacterOnSelectMode()
        {
            int index = NextEnabledDefinition(mAutoFocusCharacterOnSelect.Value);

            mAutoFocusCharacterOnSelect.Value = SettingsEnabledDefinition.Entries[index];
        }

        public void PreviousAutoFocusCharacterOnSelectMode()
        {
            int index = PreviousEnabledDefinition(mAutoFocusCharacterOnSelect.Value);

            mAutoFocusCharacterOnSelect.Value = SettingsEnabledDefinition.Entries[index];
        }

        public void NextVoiceLanguage()
        {
            // Cycles through the voice languages the settings offer, not through every language
            // definition; with 3 languages and the current one at index 2, (2 + 1) % 3 gives 0,
            // wrapping to the first.
            int index = mSettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages.IndexOf(r => r == mVoiceLanguage.Value);
            index = (index + 1) % mSettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages.Count;

            mVoiceLanguage.Value = mSettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages[index];
        }

        public void PreviousVoiceLanguage()
        {
            int index = mSettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages.IndexOf(r => r == mVoiceLanguage.Value);
            // From index 0 this gives -1, which the check below wraps to the last language.
            index--;

            if (index < 0)
            {
                index = mSettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages.Count - 1;
            }

            mVoiceLanguage.Value = mSettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages[index];
        }

        /// <summary>
        /// Text language cycles through every LanguageDefinition entry, unlike voice language,
        /// which uses only the available list.
        /// </summary>
        public void NextTextLanguage()
        {
            int index = NextLanguageDefinition(mTextLanguage.Value);

            mTextLanguage.Value = LanguageDefinition.Entries[index];
        }

        public void PreviousTextLanguage()
        {
            int index = PreviousLanguageDefinition(mTextLanguage.Value);

            mTextLanguage.Value = LanguageDefinition.Entries[index];
        }

        public void NextControllerEnabled()
        {
            int index = NextControllerDefinition(mControllerEnabled.Value);

            mControllerEnabled.Value = ControllerEnabledDefinition.Entries[index];
        }

        public void PreviousControllerEnabled()
        {
            int index = PreviousControllerDefinition(mControllerEnabled.Value);

            mControllerEnabled.Value = ControllerEnabledDefinition.Entries[index];
        }

        #endregion

        /// <summary>
        /// Returns the index of the entry after current, wrapping at the end; with two entries and
        /// current at index 1, 2 % 2 gives 0.
        /// </summary>
        private int NextControllerDefinition(ControllerEnabledDefinition.Entry current)
        {
            int index = ControllerEnabledDefinition.Entries.IndexOf(r => r == current);
            index++;

            return index % ControllerEnabledDefinition.Entries.Length;
        }

        /// <summary>
        /// Returns the index of the entry before current; from index 0 it wraps to Length - 1.
        /// </summary>
        private int PreviousControllerDefinition(ControllerEnabledDefinition.Entry current)
        {
            int index = ControllerEnabledDefinition.Entries.IndexOf(r => r == current);
            index--;
            if (index < 0)
            {
                index = ControllerEnabledDefinition.Entries.Length - 1;
            }

            return index;
        }

        /// <summary>
        /// Same cycling as for the controller entries, over SettingsEnabledDefinition.Entries,
        /// shared by the autosave and auto-focus options.
        /// </summary>
        private int NextEnabledDefinition(SettingsEnabledDefinition.Entry current)
        {
            int index = SettingsEnabledDefinition.Entries.IndexOf(r => r == current);
            index++;

            return index % SettingsEnabledDefinition.Entries.Length;
        }

        private int PreviousEnabledDefinition(SettingsEnabledDefinition.Entry current)
        {
            int index = SettingsEnabledDefinition.Entries.IndexOf(r => r == current);
            index--;
            if (index < 0)
            {
                index = SettingsEnabledDefinition.Entries.Length - 1;
            }

            return index;
        }

        /// <summary>
        /// Forward cycling over all LanguageDefinition entries, used only for the text language.
        /// </summary>
        private int NextLanguageDefinition(LanguageDefinition.Entry current)
        {
            int index = LanguageDefinition.Entries.IndexOf(r => r == current);
            index++;

            return index % LanguageDefinition.Entries.Length;
        }

        /// <summary>
        /// Backward cycling over LanguageDefinition entries; from the first entry it wraps to the
        /// last.
        /// </summary>
        private int PreviousLanguageDefinition(LanguageDefinition.Entry current)
        {
            int index = LanguageDefinition.Entries.IndexOf(r => r == current);
            index--;
            if (index < 0)
            {
                index = LanguageDefinition.Entries.Length - 1;
            }

            return index;
        }
    }
}
