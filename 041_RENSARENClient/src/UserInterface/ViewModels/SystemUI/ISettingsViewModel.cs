/*
 * Groups the four settings pages (video, audio, graphics and gameplay), each an
 * ISubSettingsViewModel, with a Reset call.
 */
#region Using Directives

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ISettingsViewModel
    {
        IVideoSettingsViewModel VideoSettingsViewModel { get; }
        IAudioSettingsViewModel AudioSettingsViewModel { get; }
        IGraphicsSettingsViewModel GraphicsSettingsViewModel { get; }
        IGameplaySettingsViewModel GameplaySettingsViewModel { get; }

        void Reset();
    }
}
