/*
 * Groups the view models and services the system UI needs. SystemUIViewModel creates its own
 * loading screen and splash screen view models and takes the settings view model, platform and
 * notification manager from the caller. It also holds two observable flags: static data loaded,
 * which stays false until SetStaticDataLoaded and has no way back, and splash screen finished,
 * which can be set either way.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.Misc;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ISystemUIViewModel
    {
        IObservableValue<bool> StaticDataLoaded { get; }
        IObservableValue<bool> SplashScreenFinished { get; }
        ISplashScreenViewModel SplashScreen { get; }
        ISettingsViewModel SettingsViewModel { get; }
        IPlatform Platform { get; }
        IPlatformNotificationManager PlatformNotificationManager { get; }
        IGenericLoadingScreenViewModel GenericLoadingScreenViewModel { get; }
    }

    public class SystemUIViewModel : ISystemUIViewModel
    {
        private ObservableBool mStaticDataLoaded = new ObservableBool(false);
        /// <summary>
        /// Starts true, so bindings treat the splash screen as done until
        /// SetSplashScreenFinished(false) is called.
        /// </summary>
        private ObservableBool mSplashScreenFinished = new ObservableBool(true);

        public SystemUIViewModel(ISettingsViewModel settingsViewModel, IApplication application, PlatformNotificationManager notificationManager, IPlatform platform)
        {
            // The loading screen receives the application so that its visibility can drive
            // IApplication.IsLoading.
            GenericLoadingScreenViewModel = new GenericLoadingScreenViewModel(application);
            SplashScreen = new SplashScreenViewModel();
            SettingsViewModel = settingsViewModel;
            PlatformNotificationManager = notificationManager;
            Platform = platform;
        }

        public ISplashScreenViewModel SplashScreen { get; }

        public IPlatform Platform { get; }

        public IObservableValue<bool> StaticDataLoaded => mStaticDataLoaded;

        public IObservableValue<bool> SplashScreenFinished => mSplashScreenFinished;

        public IPlatformNotificationManager PlatformNotificationManager { get; }

        public IGenericLoadingScreenViewModel GenericLoadingScreenViewModel { get; }

        public ISettingsViewModel SettingsViewModel { get; }

        public void SetStaticDataLoaded()
        {
            mStaticDataLoaded.Value = true;
        }

        public void SetSplashScreenFinished(bool isFinished)
        {   
            mSplashScreenFinished.Value = isFinished;
        }
    }
}
