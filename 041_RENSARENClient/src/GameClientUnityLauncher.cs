/*
 * Starts the client from a Unity GameObject. Awake builds the logger, update dispatcher, UI root
 * holder, instrumentation and runtime platform, then asks for the configuration. The rest of
 * startup runs as a chain of callbacks: once the configuration arrives, the loading scene is
 * shown, Unity settings are applied and the cache is cleared in debug mode. Localization is
 * requested next, and its data is handed to the localization manager. A preloader then loads the
 * resources asset bundle and is given StartClientLoading, which builds the game client and, in
 * debug mode, the debug menu modules. The component also forwards each Update to the dispatcher
 * with a measured frame interval, passes focus and pause events to registered observers, and
 * disposes the game client on destroy or quit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.APlayIntegration;
using RENSAREN.Client.APlayIntegration.Adapter;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Debugging;
using RENSAREN.Client.Debugging.Modules;
using RENSAREN.Client.Instrumentations;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.LoadingSceneInit;
using RENSAREN.Client.Localization;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Logging;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.Core.Compability.Time;
using UnityEngine;
using Timing = RENSAREN.Core.Compability.Timing;
using BaseConfiguration = RENSAREN.Client.Interfaces.Configuration.BaseConfiguration;
using IConfigurationLoader = RENSAREN.Client.Interfaces.ResourceLoading.IConfigurationLoader;

namespace RENSAREN.Client
{
    /// <summary>
    /// Creates dependencies of the application which need access to unity. After doing so it creates an instance of the platform agnostic <see cref="IGameClient"/>
    /// </summary>
    public class GameClientUnityLauncher : MonoBehaviour, ICoroutineService, IApplicationPauseRegistry, IApplicationFocusRegistry, IPushwooshBridgeGetter
    {
        /// <summary>
        /// Measures wall-clock time between consecutive Update calls. It is started at the end of
        /// Awake and restarted in every Update, so the first interval also includes the time
        /// between Awake and the first frame.
        /// </summary>
        private readonly Stopwatch mFixedTimeUpdateTime = new Stopwatch();

        /// <summary>
        /// Debug menu, accessible as a static member.
        /// </summary>
        public static IDebugMenu DebugMenu = new NullDebugMenu();

        /// <summary>
        /// Observers are notified in registration order. Registering the same observer twice makes
        /// it notified twice, and Unregister removes only one occurrence.
        /// </summary>
        private readonly ICollection<IApplicationFocusObserver> mFocusObservers = new List<IApplicationFocusObserver>();
        private readonly ICollection<IApplicationPauseObserver> mPauseObservers = new List<IApplicationPauseObserver>();
        /// <summary>
        /// Null until StartClientLoading builds it, and null again after DisposeGameClient.
        /// </summary>
        private IGameClientNonUnity mGameClient;
        private APlayContainment mAPlayContainment;
        private Instrumentation mInstrumentation;
        private BaseConfiguration mBaseConfiguration;
        private IUserInterfaceRootHolder mUserInterfaceRootHolder;
        private UpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// Created in OnConfigurationLoaded and shared, so the preloader and the game client both
        /// receive this same loading scene instance.
        /// </summary>
        private LoadingSceneInitLogic mDefaultLoadingScene;

        /// <summary>
        /// Runs the synchronous part of startup; everything after the configuration request
        /// continues from callbacks.
        /// </summary>
        private void Awake()
        {
            // Turns on Unity's asset bundle cache, which ClearCache may empty later in debug mode.
            Caching.enabled = true;
            Logger.LoggerInstance = new UnityLogger(true) { IsEnabled = true };
            mUpdateDispatcher = new UpdateDispatcher();
            mUserInterfaceRootHolder = new UserInterfaceRootHolder();
            mInstrumentation = new Instrumentation();
            mInstrumentation.Log("Game startup");

            mAPlayContainment = new APlayContainment(new GameClientCommunicationAdapter());
            // Must happen before LoadConfig, which reads ClientRuntimePlatform.Instance to create
            // the configuration loader. The launcher itself fills two of the factory's parameters.
            ClientRuntimePlatform.Initialize(new RuntimePlatformFactory(new ApplicationEnvironment(), this, mAPlayContainment, this));

            LoadConfig(OnConfigurationLoaded);

            // Started last so that the first frame's interval is measured from the end of Awake.
            mFixedTimeUpdateTime.Start();
        }

        private void LoadConfig(Action<BaseConfiguration> onConfigLoadedAction)
        {
            IConfigurationLoader loader = ClientRuntimePlatform.Instance.CreateConfigurationLoader();
            IDisposable loadTimeWatcher = mInstrumentation.StartTimeScope("BaseConfiguration.Load");
            loader.Load(result =>
                {
                    // The timing scope is closed before the result is checked, so load time is
                    // recorded for failed loads as well.
                    loadTimeWatcher.Dispose();
                    // On failure the error is only logged and the callback never runs. The startup
                    // chain ends here, with no loading scene, no localization and no game client.
                    if (!result.Succeeded)
                    {
                        Logger.Error("GameClientUnityLauncher: Error while loading configuration: {0}", result.Error);
                    }
                    else
                    {
                        onConfigLoadedAction(result.Value);
                    }
                });
        }

        private void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
        {
            // No resources are loaded yet, need to setup logic directly without ability to simply switch sites
            mDefaultLoadingScene = new LoadingSceneInitLogic(
                    mUserInterfaceRootHolder.LogicRoot,
                    new UiContext(
                        mUpdateDispatcher,
                        baseConfiguration.UI,
                        new ErrorView(mUserInterfaceRootHolder.LogicRoot),
                        new NullUserInputHistory()));

            // The third argument is true only when a resources asset bundle path is configured.
            mDefaultLoadingScene.SetData(
                mInstrumentation,
                14,
                !string.IsNullOrEmpty(baseConfiguration.ResourcesAssetBundlePath),
                true);

            mDefaultLoadingScene.Show();

            // LoadLocalization's follow-up and StartClientLoading read mBaseConfiguration later,
            // so it must be stored before localization loading starts below.
            mBaseConfiguration = baseConfiguration;
            mInstrumentation.LoggingEnabled = baseConfiguration.InstrumentationLoggingEnabled;

            // Unity settings are applied and the platform is notified before the cache is cleared
            // and localization is requested.
            InitializeUnityDependencies(baseConfiguration);
            ClientRuntimePlatform.Instance.OnConfigurationLoaded(baseConfiguration);
            ClearCache(baseConfiguration);
            LoadLocalization();
        }

        /// <summary>
        /// Acts only in debug mode. Byte counts are divided by 1024*1024 to log megabytes; for
        /// example, 5,242,880 bytes logs as 5MB. The third figure is the space occupied before
        /// cleaning.
        /// </summary>
        private void ClearCache(BaseConfiguration baseConfiguration)
        {
            if(baseConfiguration.DebugMode)
            {
                long occupiedSpaceBefore = Caching.spaceOccupied;
		
                Caching.CleanCache();
		
                Logger.Info("GameClientUnityLauncher: Cache Cleaned.\nAssetbundle occupied cache: '{0}MB', free cache: '{1}MB'. Amount cleaned: '{2}MB'", Caching.spaceOccupied / (1024f * 1024), Caching.spaceFree / (1024f * 1024), occupiedSpaceBefore / (1024f * 1024));
            }	
        }

        private void LoadLocalization()
        {
            // The timing scope spans both the download and the parse step in OnLocalizationLoaded.
            // The using block closes it even if that step throws.
            IDisposable loadTimeWatcher = mInstrumentation.StartTimeScope("Localization.Load");
            ClientRuntimePlatform.Instance.LocalizationLoader.Load().Then(loca =>
                {
                    using (loadTimeWatcher)
                    {
                        OnLocalizationLoaded(loca.Value);
                    }
                }).LogError();
        }

        private void OnLocalizationLoaded(Dalvevio.Unity.LocalizationManagment.LocalizationData localization)
        {
            // Parsing is timed separately from the download.
            using (mInstrumentation.StartTimeScope("Localization.Parse"))
            {
                Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.LoadData(
                    localization.Translations,
                    localization.Language);
            }

            // Tells the already visible loading scene that text is available before resource
            // loading begins.
            mDefaultLoadingScene.OnLocalizationLoaded();

            // StartClientLoading is handed to the preloader as its callback, together with the
            // same dispatcher, UI settings and loading scene created earlier.
            GameClientUnityPreloader preloader = new GameClientUnityPreloader(
                mInstrumentation,
                StartClientLoading,
                this,
                mUserInterfaceRootHolder.LogicRoot,
                mUpdateDispatcher,
                mBaseConfiguration.UI,
                mDefaultLoadingScene);

            preloader.LoadResourcesAssetBundle(mBaseConfiguration);
        }

        private void StartClientLoading()
        {
            if (mBaseConfiguration.DebugMode)
            {
                // Debug menu has to be initialized before any other game scripts.
                DebugMenu = gameObject.AddComponent<DebugMenu>();
            }

            // The launcher is passed for three of the client's service parameters, and the logging
            // bridge is added as a new component on this GameObject.
            mGameClient = new GameClientNonUnity(
                ClientRuntimePlatform.Instance,
                mAPlayContainment,
                mBaseConfiguration,
                this,
                gameObject.AddComponent<APlayLoggingBridge>(),
                this,
                this,
                new FacebookFacadeProvider(gameObject),
                mInstrumentation,
                mUserInterfaceRootHolder,
                mUpdateDispatcher,
                mDefaultLoadingScene);

            // Debug options read mGameClient.InfoStorage and mGameClient.WebRequestFactory, so
            // they can only be set after the client exists.
            if (mBaseConfiguration.DebugMode)
            {
                SetDebugOptions(mBaseConfiguration);
            }
        }

        /// <summary>
        /// Keeps this GameObject across scene loads and selects the last entry in the quality list;
        /// with six levels, that is index 5. Screen sleep is disabled only when the configuration
        /// asks for it.
        /// </summary>
        private void InitializeUnityDependencies(BaseConfiguration baseConfiguration)
        {
            // dont destroy game manager when loading a new scene
            DontDestroyOnLoad(gameObject);

            // set max quality setting
            QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);

            // Replaces the logger set in Awake with a new enabled UnityLogger.
            Logger.LoggerInstance = new UnityLogger(true) { IsEnabled = true };

            if (baseConfiguration.DisableScreenLock)
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
        }

        /// <summary>
        /// Adds the debug-only components and modules. The fps display starts disabled. DebugMenu
        /// is passed with an as cast, which yields null when the menu is not a MonoBehaviour.
        /// </summary>
        private void SetDebugOptions(BaseConfiguration baseConfiguration)
        {
            FpsDisplay fpsDisplay = gameObject.AddComponent<FpsDisplay>();
            fpsDisplay.enabled = false;

            UnityCommons.Utilities.RendererDebugger debugger = gameObject.AddComponent<UnityCommons.Utilities.RendererDebugger>();

            // The static info module shows the version and service endpoints. An endpoint is
            // replaced with placeholder text when its fake service is configured.
            DebugMenu.AddMany(new IDebugMenuModule[]
                {
                    new DebugMemoryModule(mGameClient.InfoStorage),
                    new DebugUiInfoModule(mGameClient.InfoStorage),
                    new DebugProxyModule(mGameClient.WebRequestFactory),
                    new DebugDisableComponentsModule(new MonoBehaviour[] { fpsDisplay, debugger, DebugMenu as MonoBehaviour }),
                    new DebugStaticInfoModule(new[] {
                        "Version: " + baseConfiguration.Version,
                        baseConfiguration.ServerAddress,
                        baseConfiguration.AccountServiceAddress,
                        baseConfiguration.FakeAchievementService ? "<fake achievement>" : baseConfiguration.DataMining.UrlAsString,
                        baseConfiguration.Chat.UseFakeChatService ? "<fake chat>" : baseConfiguration.Chat.Url,
                        baseConfiguration.FakeCatalogue ? "<fake catalogue>" : baseConfiguration.CatalogueServiceUrl }),
					new DebugRuntimeSpeedControllerModule(),
                    new DebugConfigModule(ClientRuntimePlatform.Instance)
                });

            if (!string.IsNullOrEmpty(baseConfiguration.Proxy))
            {
                // Expects host:port; for example, proxyhost:8888 splits into host proxyhost and
                // port 8888. A value without exactly one colon is rejected and logged.
                string[] s = baseConfiguration.Proxy.Split(':');
                if (s.Length == 2)
                {
                    string theProxy = s[0];
                    int port = 0;
                    try
                    {
                        port = int.Parse(s[1]);
                    }
                    catch (Exception)
                    {
                        Logger.Error("GameClientUnityLauncher.SetDebugOptions(): error parsing port string");
                    }

                    // If the port did not parse, the error has been logged and the proxy is still
                    // set with port 0.
                    Logger.Info("Set proxy to {0}:{1}", theProxy, port);
                    mGameClient.WebRequestFactory.SetProxy(theProxy, port);
                }
                else
                {
                    Logger.Error("Invalid Proxy defined: {0}", baseConfiguration.Proxy);
                }
            }
        }

        #region Unity functions
        /// <summary>
        /// Unity <i>MonoBehaviour</i> function
        /// </summary>
        [UsedImplicitly]
        private void Update()
        {
            // unity does not offer a proper way to get the time for the last fixed update, so have to do it on our own.
            mFixedTimeUpdateTime.Stop();
            // Milliseconds since the previous Update, or since Awake on the first frame. The reset
            // and restart then begin timing the next interval.
            long mLastFixedTimeUpdateMilliseconds = mFixedTimeUpdateTime.ElapsedMilliseconds;
            mFixedTimeUpdateTime.Reset();
            mFixedTimeUpdateTime.Start();

            // Converted to seconds for the second DeltaTime value; for example, 16 ms becomes
            // 0.016. ElapsedMilliseconds holds whole milliseconds, so finer parts are dropped.
            mUpdateDispatcher.Update(new DeltaTime(Time.deltaTime, mLastFixedTimeUpdateMilliseconds / 1000f));
        }

        /// <summary>
        /// Unity <i>MonoBehaviour</i> function
        /// </summary>
        [UsedImplicitly]
        private void OnDestroy()
        {
            DisposeGameClient();
        }

        /// <summary>
        /// Unity <i>MonoBehaviour</i> function
        /// </summary>
        [UsedImplicitly]
        private void OnApplicationQuit()
        {
            //called after the application is quit
            //http://answers.unity3d.com/questions/116582/how-to-close-mobile-application-unity3d-games-in-a.html
            //Application.Quit() doesn't work in the editor, so forcing the process to be killed is required to avoid
            //the process remaining live after exiting playmode.
            //Many applications just can't close themselves from application quit, so the solution is to find the process id
            //of the offending application and just kill it.
            try
            {
                DisposeGameClient();
            }
            finally
            {
                // The finally block makes the kill happen even if disposal throws. Only standalone
                // builds are killed, not the editor, iPhone, Android or web player.
                if (!Application.isEditor && Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android && !Application.isWebPlayer)
                {
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        // ReSharper disable UnusedMember.Local
        private void OnApplicationFocus(bool focus)
        {
            // Observers must not register or unregister during this loop, because changing a List
            // while enumerating it throws InvalidOperationException.
            foreach(IApplicationFocusObserver observer in mFocusObservers)
            {
                observer.OnApplicationFocusChanged(focus);
            }
        }

        public void Register(IApplicationFocusObserver observer)
        {
            mFocusObservers.Add(observer);
        }

        public void Unregister(IApplicationFocusObserver observer)
        {
            mFocusObservers.Remove(observer);
        }

        /// <summary>
        /// Unity <i>MonoBehaviour</i> function
        /// </summary>
        public void OnApplicationPause(bool paused)
        {
            // The same rule as the focus loop applies: no registering or unregistering from inside
            // the callback.
            foreach (IApplicationPauseObserver observer in mPauseObservers)
            {
                observer.OnApplicationPause(paused);
            }
        }
        // ReSharper restore UnusedMember.Local

        public void Register(IApplicationPauseObserver observer)
        {
            mPauseObservers.Add(observer);
        }

        public void Unregister(IApplicationPauseObserver observer)
        {
            mPauseObservers.Remove(observer);
        }
        #endregion

        /// <summary>
        /// Clearing the field means that repeated calls, from both OnDestroy and OnApplicationQuit,
        /// dispose the client at most once.
        /// </summary>
        private void DisposeGameClient()
        {
            if (mGameClient != null)
            {
                mGameClient.Dispose();
                mGameClient = null;
            }
        }

		public IPushwooshBridge GetPushwooshBridge()
		{
			// The bridge lives on the launcher's GameObject, which DontDestroyOnLoad keeps across
			// scene loads.
			return gameObject.AddMissingComponent<PushwooshBridge>();
		}
	}
}
