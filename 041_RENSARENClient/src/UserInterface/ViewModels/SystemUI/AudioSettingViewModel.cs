/*
 * Keeps working copies of the four audio volumes for the settings screen's sliders and plays each
 * change live through the audio engine's mixer before anything is stored. Per the existing doc
 * comments, values range from 0.0 to 1.0, and the mixer gets them multiplied by 100. The voice and
 * sound effect setters also play a short sample at the current audio listener so the user hears
 * the new level, and StopPlayingAudioEvents cuts the voice sample short. Apply copies the working
 * values into the shared settings object, pushes them to the engine and saves only when asked.
 * DismissChanges and RestoreDefault reload the working values from stored or default settings and
 * then go through Apply.
 */
using RENSAREN.Client.Settings;
using Dalvevio.Audio;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using AudioSettings = RENSAREN.Client.Settings.AudioSettings;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    /// <summary>
    /// encapsulates ViewModel for AudioSettings
    /// </summary>
    public class AudioSettingViewModel : IAudioSettingsViewModel, ISubSettingsViewModel
    {
        /// <summary>
        /// Name passed to TriggerVoiceEvent, together with the current voice language, to play a
        /// test line while the voice slider moves.
        /// </summary>
        private const string VOICE_TEST_AUDIO_FILE_NAME = "01-02_FryingPan_LevelStart_Shadow_8";

        private readonly ISettingsSystem mSettingsSystem;

        /// <summary>
        /// Working copies bound to the UI; they differ from the stored settings until Apply copies
        /// them over, which lets DismissChanges undo a preview.
        /// </summary>
        private readonly ObservableFloat mMasterVolume = new ObservableFloat();
        private readonly ObservableFloat mVoiceVolume = new ObservableFloat();
        private readonly ObservableFloat mSoundEffectsVolume = new ObservableFloat();
        private readonly ObservableFloat mMusicVolume = new ObservableFloat();
        private readonly IAudioEngine mAudioEngine;
        /// <summary>
        /// Handle of the voice test sample the engine is playing, or null when none was started or
        /// it was stopped through StopPlayingAudioEvents.
        /// </summary>
        private uint? mVoiceAudioEvent;
        /// <summary>
        /// Handle the engine returns when the sound effect slider plays its test sound.
        /// </summary>
        private uint? mSoundEffectAudioEvent;

        /// <summary>
        /// initializes the view model with the data from the given settings file.
        /// </summary>
        /// <param name="settingsSystem">settings system.</param>
        /// <param name="audioEngine">audio engine.</param>
        public AudioSettingViewModel(ISettingsSystem settingsSystem, IAudioEngine audioEngine)
        {
            mSettingsSystem = settingsSystem;
            mAudioEngine = audioEngine;

            // Loads the stored values and applies them without saving, so the engine's mixer
            // matches the stored settings as soon as the view model exists.
            SetValues(mSettingsSystem.Settings);
            Apply(false);
        }

        #region ISubSettingsViewModel

        public string SettingName
        {
            get
            {
                return mSettingsSystem.Settings.AudioSettings.SettingName;
            }
        }

        /// <summary>
        /// Writes the working values into the stored settings, then sends them to the mixer scaled
        /// by 100, so 0.5 becomes 50; the settings are only written to storage when save is true.
        /// </summary>
        public void Apply(bool save)
        {
            mSettingsSystem.Settings.AudioSettings.MasterVolume.Value = mMasterVolume.Value;
            mSettingsSystem.Settings.AudioSettings.VoiceVolume.Value = mVoiceVolume.Value;
            mSettingsSystem.Settings.AudioSettings.SoundEffectsVolume.Value = mSoundEffectsVolume.Value;
            mSettingsSystem.Settings.AudioSettings.MusicVolume.Value = mMusicVolume.Value;

            mAudioEngine.SetGlobal(AudioParameters.Mixer.overall, mMasterVolume.Value * 100f);
            mAudioEngine.SetGlobal(AudioParameters.Mixer.dialogue, mVoiceVolume.Value * 100f);
            mAudioEngine.SetGlobal(AudioParameters.Mixer.soundeffects, mSoundEffectsVolume.Value * 100f);
            mAudioEngine.SetGlobal(AudioParameters.Mixer.music, mMusicVolume.Value * 100f);
            //No limit if master volume changes
            mAudioEngine.SetCurrentMasterVolume(mMasterVolume.Value * 100f);

            if (save)
            {
                mSettingsSystem.Save();
            }

            // Silences a voice test sample that may still be playing when the settings are
            // confirmed or reverted.
            if (mVoiceAudioEvent != null)
            {
                mAudioEngine.StopPlayingEvent(mVoiceAudioEvent.Value);
            }
        }

        /// <summary>
        /// Reloads the stored values and sends them to the engine again, undoing the live changes
        /// the setters made to the mixer.
        /// </summary>
        public void DismissChanges()
        {
            SetValues(mSettingsSystem.Settings);
            Apply(false);
        }

        /// <summary>
        /// Defaults are applied with save set to true, so they are stored at once instead of
        /// waiting for a later Apply.
        /// </summary>
        public void RestoreDefault()
        {
            SetValues(mSettingsSystem.DefaultSettings);
            Apply(true);
        }

        #endregion

        #region IAudioSettingsViewModel

        public AudioSettings Settings
        {
            get
            {
                return mSettingsSystem.Settings.AudioSettings;
            }
        }

        public IObservableVariable<float> MasterVolume
        {
            get
            {
                return mMasterVolume;
            }
        }

        public IObservableVariable<float> VoiceVolume
        {
            get
            {
                return mVoiceVolume;
            }
        }

        public IObservableVariable<float> SoundEffectsVolume
        {
            get
            {
                return mSoundEffectsVolume;
            }
        }
        public IObservableVariable<float> MusicVolume
        {
            get
            {
                return mMusicVolume;
            }
        }

        /// <summary>
        /// Sets the master volume of the master bank in a range from 0.0... 1.0
        /// </summary>
        /// <param name="value"></param>
        public void SetMasterVolume(float value)
        {
            // Stops any voice sample first; the master level is then heard only through whatever
            // other audio is playing.
            StopPlayingAudioEvents();
            mMasterVolume.Value = value;
            mAudioEngine.SetGlobal(AudioParameters.Mixer.overall, mMasterVolume.Value * 100f);
            //No limit if master volume changes
            mAudioEngine.SetCurrentMasterVolume(mMasterVolume.Value * 100f);
        }

        /// <summary>
        /// Clearing the handle after stopping makes a second call do nothing until a new voice
        /// sample is started.
        /// </summary>
        public void StopPlayingAudioEvents()
        {
            if (mVoiceAudioEvent != null)
            {
                mAudioEngine.StopPlayingEvent(mVoiceAudioEvent.Value);
                mVoiceAudioEvent = null;
            }
        }
        /// <summary>
        /// Sets the master volume of the voices bank in a range from 0.0... 1.0
        /// </summary>
        /// <param name="value"></param>
        public void SetVoiceVolume(float value)
        {
            mVoiceVolume.Value = value;
            mAudioEngine.SetGlobal(AudioParameters.Mixer.dialogue, mVoiceVolume.Value * 100f);

            // A sample is only played when the engine reports a listener; without one, the mixer
            // is still updated but nothing is played.
            GameObject listener = mAudioEngine.GetCurrentAudioListener();
            if (listener != null)
            {
                var localizationMan = LocalizationManager.Instance;
                // Falls back to "English" when no LocalizationManager instance exists.
                string voiceLanguage = localizationMan != null ? localizationMan.VoiceLanguage : "English";

                // we stop the last voice sample if user spams the slider :-)
                StopPlayingAudioEvents();
                // Keeps the returned handle so the next slider move, a master or music change, or
                // Apply can stop this sample.
                mVoiceAudioEvent = mAudioEngine.TriggerVoiceEvent(listener, voiceLanguage, VOICE_TEST_AUDIO_FILE_NAME);
            }
        }

        /// <summary>
        /// Sets the master volume of the sound effect bank in a range from 0.0... 1.0
        /// </summary>
        /// <param name="value"></param>
        public void SetSoundEffectsVolume(float value)
        {
            mSoundEffectsVolume.Value = value;
            mAudioEngine.SetGlobal(AudioParameters.Mixer.soundeffects, mSoundEffectsVolume.Value * 100f);

            GameObject listener = mAudioEngine.GetCurrentAudioListener();
            if (listener != null)
            {
                // we stop the last sound effect sample if user spams the slider :-)
                StopPlayingAudioEvents();
                // Plays the UI info sound at the listener so the new sound effects level can be
                // heard.
                mSoundEffectAudioEvent = mAudioEngine.Trigger(listener, AudioParameters.play_ui_info);
            }
        }

        /// <summary>
        /// Sets the master volume of the music bank in a range from 0.0... 1.0
        /// </summary>
        /// <param name="value"></param>
        public void SetMusicVolume(float value)
        {
            // Music gets no test sample; only the voice sample is stopped before the music mixer
            // channel is updated.
            StopPlayingAudioEvents();
            mMusicVolume.Value = value;
            mAudioEngine.SetGlobal(AudioParameters.Mixer.music, mMusicVolume.Value * 100f);
        }

        #endregion

        /// <summary>
        /// Copies the four volumes from either the stored or the default settings into the working
        /// values; the engine is not touched here, so each caller follows with Apply.
        /// </summary>
        private void SetValues(SettingsScriptableObject settings)
        {
            mMasterVolume.Value = settings.AudioSettings.MasterVolume.Value;
            mVoiceVolume.Value = settings.AudioSettings.VoiceVolume.Value;
            mSoundEffectsVolume.Value = settings.AudioSettings.SoundEffectsVolume.Value;
            mMusicVolume.Value = settings.AudioSettings.MusicVolume.Value;
        }
    }
}
