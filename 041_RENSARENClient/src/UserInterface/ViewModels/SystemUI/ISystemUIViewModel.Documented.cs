/*
 * Declares the system UI's entry points: the loading screen, splash screen and settings view
 * models, the platform and its notification manager, and observable flags for static data loaded
 * and splash screen finished.
 */
#region Using Directives

using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.Misc;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ISystemUIViewModel
    {
        IGenericLoadingScreenViewModel GenericLoadingScreenViewModel { get; }
        ISplashScreenViewModel SplashScreen { get; }
        ISettingsViewModel SettingsViewModel { get; }

        IPlatform Platform { get; }

        IObservableValue<bool> StaticDataLoaded { get; }

        IObservableValue<bool> SplashScreenFinished { get; }

        IPlatformNotificationManager PlatformNotificationManager { get; }
    }
}
