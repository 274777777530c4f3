/*
 * Declares the audio settings page: the AudioSettings object, four observable volume variables
 * with one setter each, and a call to stop audio events that are playing. Apply, dismiss and
 * restore-default calls come from ISubSettingsViewModel.
 */
#region Using Directives

using RENSAREN.Client.Settings;

using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IAudioSettingsViewModel : ISubSettingsViewModel
    {
        AudioSettings Settings { get; }

        IObservableVariable<float> MasterVolume { get; }
        IObservableVariable<float> VoiceVolume { get; }
        IObservableVariable<float> SoundEffectsVolume { get; }
        IObservableVariable<float> MusicVolume { get; }

        void StopPlayingAudioEvents();
        
        void SetMasterVolume(float value);
        void SetVoiceVolume(float value);
        void SetSoundEffectsVolume(float value);
        void SetMusicVolume(float value);
    }
}
