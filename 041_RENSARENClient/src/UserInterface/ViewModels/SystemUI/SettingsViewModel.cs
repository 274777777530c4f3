/*
 * Groups the video, audio, graphics and gameplay settings view models, all built in the
 * constructor over the same settings system. Reset discards the pending changes of all four.
 */
using Dalvevio.Audio;
using Dalvevio.Platform;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Settings;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class SettingsViewModel : ISettingsViewModel
    {
        public SettingsViewModel(ISettingsSystem settingsSystem, IAudioEngine audioEngine, IInputController inputController, IInputManager inputManager, IPlatform platform)
        {
            VideoSettingsViewModel = new VideoSettingsViewModel(settingsSystem, inputController, inputManager);
            AudioSettingsViewModel = new AudioSettingViewModel(settingsSystem, audioEngine);
            GraphicsSettingsViewModel = new GraphicsSettingViewModel(settingsSystem);
            GameplaySettingsViewModel = new GameplaySettingViewModel(settingsSystem, platform, inputManager);
        }

        public IVideoSettingsViewModel VideoSettingsViewModel { get; }
        public IAudioSettingsViewModel AudioSettingsViewModel { get; }
        public IGraphicsSettingsViewModel GraphicsSettingsViewModel { get; }

        public IGameplaySettingsViewModel GameplaySettingsViewModel { get; }

        /// <summary>
        /// Discards changes in a fixed order: video, audio, graphics, then gameplay.
        /// </summary>
        public void Reset()
        {
            VideoSettingsViewModel.DismissChanges();
            AudioSettingsViewModel.DismissChanges();
            GraphicsSettingsViewModel.DismissChanges();
            GameplaySettingsViewModel.DismissChanges();
        }
    }
}
