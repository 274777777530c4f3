/*
 * Builds the client's system-level services in stages and reports completion through a promise.
 * Instantiate starts a coroutine that waits one frame, registers the input controller with the
 * update dispatcher, and creates the audio engine and settings system. Once settings finish
 * loading, SettingsLoaded creates the view models, screenshot manager, scene loader and UI
 * factory, and starts loading static data, audio banks and localization. The promise resolves only
 * after the system user interface has been created and the splash screen shown.
 */
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Mission;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.ResourceLoading;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using Dalvevio.Audio;
using Dalvevio.Core.Unity;
using RENSAREN.Client.UIController.Misc;
using IPlatform = Dalvevio.Platform.IPlatform;

namespace RENSAREN.Client
{
    public class SystemLayer : ISystemLayer
    {
        private readonly IGameClientUnityLauncher mGameClientUnityLauncher;
        private readonly IOverGuiCheck mOverGuiCheck;
        private readonly ISavegameStorage mSavegameStorage;

        /// <summary>
        /// Read once in SettingsLoaded to set the splash screen's initial state, so
        /// WaitForSplashScreenFinished only has an effect when it is called before settings finish
        /// loading.
        /// </summary>
        private bool mWaitForSplashScreenFinished;
        private List<string> mAssetBundleLoadList;
        private readonly PlatformNotificationManager mNotificationManager;

        public SystemLayer(
            IRuntimePlatform runtimePlatform, 
            IPlatform platform, 
            BaseConfiguration baseConfiguration, 
            IGameClientUnityLauncher gameClientUnityLauncher,
            IInputController inputController, 
            IInputManager inputManager,
            RENSAREN.Core.Compatibility.Timing.IUpdateDispatcher updateDispatcher, 
            IOverGuiCheck overGuiCheck,
            ISavegameStorage savegameStorage, 
            PlatformNotificationManager notificationManager)
        {
            mNotificationManager = notificationManager;
            RuntimePlatform = runtimePlatform;
            Platform = platform;
            BaseConfiguration = baseConfiguration;
            mGameClientUnityLauncher = gameClientUnityLauncher;
            mOverGuiCheck = overGuiCheck;
            mSavegameStorage = savegameStorage;

            InputController = inputController;
            InputManager = inputManager;
            UpdateDispatcher = updateDispatcher;
        }

        #region ISystemLayerProperties

        public IInputController InputController { get; }
        public IInputManager InputManager { get; }

        public IRuntimePlatform RuntimePlatform { get; }
        /// <summary>
        /// Stays null until settings have loaded.
        /// </summary>
        public IScreenshotManager ScreenshotManager { get; private set; }
        public RENSAREN.Core.Compatibility.Timing.IUpdateDispatcher UpdateDispatcher { get; }

        public BaseConfiguration BaseConfiguration { get; }

        /// <summary>
        /// This property and the ones below it are assigned only during instantiation, and
        /// StaticData only once static data has loaded, so they are null before that.
        /// </summary>
        public IUserInterfaceElementFactory UIFactory { get; private set; }
        public ISceneLoader SceneLoader { get; private set; }
        public ISystemUIViewModel SystemUIViewModel { get; private set; }
        public IStaticData StaticData { get; private set; }
        public ILocalizedAssetsProvider LocalizedAssetsProvider { get; private set; }
        public IAudioEngine AudioEngine { get; private set; }
        public ISettingsSystem SettingsSystem { get; private set; }

        public void WaitForSplashScreenFinished(bool wait)
        {
            mWaitForSplashScreenFinished = wait;
        }

        public IPlatform Platform { get; private set; }

        #endregion
        /// <summary>
        /// Returns at once with an unresolved promise. ContinueInstantiate runs on the launcher's
        /// coroutine service, and the promise is set only at the end of SettingsLoaded.
        /// </summary>
        public IPromise<Nothing> Instantiate()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", nameof(SystemLayer), nameof(Instantiate)));
            Promise<Nothing> completed = new Promise<Nothing>();
            mGameClientUnityLauncher.CoroutineService.StartCoroutine(ContinueInstantiate(completed));
            return completed;
        }

        /// <summary>
        /// Does no loading and returns a promise that is already resolved, so callers can chain on
        /// it as if loading had finished.
        /// </summary>
        public IPromise<Nothing> LoadAssetBundles()
        {
            Promise<Nothing> completed = new Promise<Nothing>();
            completed.Set(new Nothing());
             
            return completed;
        }

        public void CloseCurrentPlatformNotification()
        {
            // The null-conditional call makes this a no-op when no notification manager was passed
            // in.
            mNotificationManager?.Clear();
        }
        
        public void SetCurrentNotificationInputHandle(InputMapObject newObj)
        {
            mNotificationManager.SetNewInputHandle(newObj);
        }

        /// <summary>
        /// Undoes the input registration made in ContinueInstantiate; ScreenshotManager is
        /// null-checked because it exists only after settings have loaded.
        /// </summary>
        public void Dispose()
        {
            UpdateDispatcher.Unregister(InputController);
            ScreenshotManager?.Dispose();
        }

        private IEnumerator ContinueInstantiate(Promise<Nothing> completed)
        {
            // Waits one frame before any setup, so none of the steps below run inside the
            // Instantiate call itself.
            yield return null;

            UpdateDispatcher.Register(InputController);
            
            AudioEngine = new AudioEngine();

            SettingsSystem = new SettingsSystem(mSavegameStorage, Platform);
            Logger.Default.Info($"{nameof(SystemLayer)}.start loading settings");
            // Loading continues asynchronously. SettingsLoaded runs in the callback with the same
            // promise, and this coroutine never resolves that promise itself.
            SettingsSystem.Load(() => SettingsLoaded(completed));
        }

        private void SettingsLoaded(Promise<Nothing> completed)
        {   
            // The texts are in place before the system UI's view models, which translate when they
            // are built, in the language the platform gives for the text language setting.
            string language = Platform.GetPlatformLanguage(SettingsSystem.Settings.GameplaySettings.TextLanguage.Value.ToString());
            RuntimePlatform.CreateLocalizationLoader(language).Load()
                .Then(p => RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Instance.LoadData(p.Value.Translations, language));

            SettingsViewModel settingsViewModel = new SettingsViewModel(SettingsSystem, AudioEngine, InputController, InputManager, Platform);

            var systemUIViewModel = new SystemUIViewModel(settingsViewModel, Platform.Application, mNotificationManager, Platform);
            // Saves the settings immediately after they are loaded and the view models are built.
            SettingsSystem.Save();

            // After WaitForSplashScreenFinished(true) the splash starts as not finished; otherwise
            // it is already marked finished.
            systemUIViewModel.SetSplashScreenFinished(!mWaitForSplashScreenFinished);
            SystemUIViewModel = systemUIViewModel;

            // StaticData is filled from the static data repository only inside this callback,
            // which also tells the system UI view model that the data is loaded.
            RuntimePlatform.InitializeStaticData(
                () =>
                {
                    StaticData = UnityCommons.Data.StaticDataRepository.Instance.StaticData;
                    systemUIViewModel.SetStaticDataLoaded();
                });

            // Starts loading five audio banks without waiting for them, then pushes the global
            // audio state to its menu value.
            AudioEngine.LoadAsync("Weapon");
            AudioEngine.LoadAsync("Foley");
            AudioEngine.LoadAsync("ExternalVoiceovers");
            AudioEngine.LoadAsync("Music");
            AudioEngine.LoadAsync("UI");
            AudioEngine.Push(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.global, Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.GlobalState.menu);

            // Localization debug strings follow the configuration's debug mode.
            RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Instance.ShowDebugString = BaseConfiguration.DebugMode;

            // The screenshot input binding is registered here, so it is active only from this
            // point on.
            ScreenshotManager = new ScreenshotManager(InputManager, UnityCommons.Wrapper.ApplicationWrapper.Instance, mOverGuiCheck);

            SceneLoader = new SceneLoader(mGameClientUnityLauncher.CoroutineService);
            // UIFactory takes SystemUIViewModel, so it has to be built after the assignment above.
            UIFactory = new CampaignUserInterfaceElementFactory(RuntimePlatform, Platform, InputController, InputManager, SystemUIViewModel, 
                AudioEngine, BaseConfiguration, mOverGuiCheck);
            
            // Completion is chained last: the promise resolves only after the system UI is created
            // and the splash screen is shown.
            UIFactory.CreateSystemUserInterface()
                .Then(p =>
                {
                    SystemUIViewModel.SplashScreen.Show();
                })
                .Then(p => completed.Set(new Nothing()));
        }

        private void OnAssetBundleLoaded(string loadStep, Promise<Nothing> iPromiseNothing)
        {
            mAssetBundleLoadList.Remove(loadStep);
            Logger.Default.Info($"{nameof(SystemLayer)}.{nameof(OnAssetBundleLoaded)}(): {loadStep} Loaded.");
                
            if (mAssetBundleLoadList.IsEmpty())
            {
                iPromiseNothing.Set(new Nothing());
            }
        }
    }
}
