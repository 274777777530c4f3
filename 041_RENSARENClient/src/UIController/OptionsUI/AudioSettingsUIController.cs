/*
 * Builds the audio settings page from up to four volume sliders for master, voice, sound effects
 * and music. A slider is created only when IsValidForPlatform accepts that setting's platform list
 * and hardware version. Each one starts at the view model's current value, sends every change to
 * the matching setter, and stops playing audio events when selected or hovered. A binding from
 * each view model property writes later values back into its slider, and all panels and bindings
 * are registered in Init before BindingRepository.Initialize is called.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using System;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class AudioSettingsUIController : ASubSettingsUIController
    {
        /// <summary>
        /// The same object as the base mViewModel, held under its audio-specific interface.
        /// </summary>
        private readonly IAudioSettingsViewModel mAudioViewModel;
        /// <summary>
        /// Each slider field stays null when its setting fails the platform check. The binding that
        /// uses the field is registered only inside the same check, after the field is assigned.
        /// </summary>
        private OptionsSliderPanelView mMasterVolumeView;
        private OptionsSliderPanelView mVoiceVolumeView;
        private OptionsSliderPanelView mSoundEffectsVolumeView;
        private OptionsSliderPanelView mMusicVolumeView;

        public AudioSettingsUIController(OptionsDetailsPanelView view, IUnityUIManager uiManager, IInputManager inputManager, IAudioSettingsViewModel viewModel, IPlatform platform, Action backAction = null) :
            base(uiManager, inputManager, view, viewModel, platform, backAction)
        {
            mAudioViewModel = viewModel;

            // Init runs after mAudioViewModel is stored, since every row reads from it.
            Init();
            // Called once, after Init and the base constructor have registered all clicks and
            // bindings on the repository.
            BindingRepository.Initialize();
        }

        private void Init()
        {
            // Rows are added to the vertical group in the order master, voice, sound effects,
            // music, skipping any that fail the check.
            if (IsValidForPlatform(mAudioViewModel.Settings.MasterVolume.ValidPlatforms, mAudioViewModel.Settings.MasterVolume.ValidHardwareversion))
            {
                // Moving the slider calls SetMasterVolume with the new value. Selecting or
                // hovering the row stops any audio events that are playing.
                mMasterVolumeView = CreateSliderPanel(mAudioViewModel.MasterVolume.Value,
                                            mAudioViewModel.Settings.MasterVolume.NameLocaId,
                                            mAudioViewModel.Settings.MasterVolume.TooltipLocaId,
                                            "UI/Textures/Menu/Volume_Off",
                                            "UI/Textures/Menu/Volume_Full",
                                            (value) => mAudioViewModel.SetMasterVolume(value),
                                            onSelect: () => mAudioViewModel.StopPlayingAudioEvents());

                // Keeps the slider in step with MasterVolume when the view model value changes
                // from somewhere other than this slider.
                BindingRepository.Bind(mAudioViewModel.MasterVolume, (value) => mMasterVolumeView.Slider.value = value);
            }

            if (IsValidForPlatform(mAudioViewModel.Settings.VoiceVolume.ValidPlatforms, mAudioViewModel.Settings.VoiceVolume.ValidHardwareversion))
            {
                // Same pattern as master volume, wired to VoiceVolume and SetVoiceVolume.
                mVoiceVolumeView = CreateSliderPanel(mAudioViewModel.VoiceVolume.Value,
                                            mAudioViewModel.Settings.VoiceVolume.NameLocaId,
                                            mAudioViewModel.Settings.VoiceVolume.TooltipLocaId,
                                            "UI/Textures/Menu/Volume_Off",
                                            "UI/Textures/Menu/Volume_Full",
                                            (value) => mAudioViewModel.SetVoiceVolume(value),
                                            onSelect: () => mAudioViewModel.StopPlayingAudioEvents());

                BindingRepository.Bind(mAudioViewModel.VoiceVolume, (value) => mVoiceVolumeView.Slider.value = value);
            }

            if (IsValidForPlatform(mAudioViewModel.Settings.SoundEffectsVolume.ValidPlatforms, mAudioViewModel.Settings.SoundEffectsVolume.ValidHardwareversion))
            {
                // Same pattern, wired to SoundEffectsVolume and SetSoundEffectsVolume.
                mSoundEffectsVolumeView = CreateSliderPanel(mAudioViewModel.SoundEffectsVolume.Value,
                                            mAudioViewModel.Settings.SoundEffectsVolume.NameLocaId,
                                            mAudioViewModel.Settings.SoundEffectsVolume.TooltipLocaId,
                                            "UI/Textures/Menu/Volume_Off",
                                            "UI/Textures/Menu/Volume_Full",
                                            (value) => mAudioViewModel.SetSoundEffectsVolume(value),
                                            onSelect: () => mAudioViewModel.StopPlayingAudioEvents());

                BindingRepository.Bind(mAudioViewModel.SoundEffectsVolume, (value) => mSoundEffectsVolumeView.Slider.value = value);
            }

            if (IsValidForPlatform(mAudioViewModel.Settings.MusicVolume.ValidPlatforms, mAudioViewModel.Settings.MusicVolume.ValidHardwareversion))
            {
                // Same pattern, wired to MusicVolume and SetMusicVolume.
                mMusicVolumeView = CreateSliderPanel(mAudioViewModel.MusicVolume.Value,
                                            mAudioViewModel.Settings.MusicVolume.NameLocaId,
                                            mAudioViewModel.Settings.MusicVolume.TooltipLocaId,
                                            "UI/Textures/Menu/Volume_Off",
                                            "UI/Textures/Menu/Volume_Full",
                                            (value) => mAudioViewModel.SetMusicVolume(value),
                                            onSelect: () => mAudioViewModel.StopPlayingAudioEvents());

                BindingRepository.Bind(mAudioViewModel.MusicVolume, (value) => mMusicVolumeView.Slider.value = value);
            }
        }
    }
}
