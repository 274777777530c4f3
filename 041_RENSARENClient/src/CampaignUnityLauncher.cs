using System.Collections;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Debugging;
using RENSAREN.Client.Debugging.Modules;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.SplashScreen;
using RENSAREN.Client.UIController.Misc;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client
{
    /// <summary>
    /// Starts the campaign game in the scene of the PlatformUnityLauncher: reads the base
    /// configuration through the runtime platform's loader, builds the system layer, then, once the
    /// static data is loaded and the splash screen is continued, the profile layer with its main
    /// menu, and gives the menu a campaign layer to start campaigns in. In debug mode the console
    /// runs the commands against the profile, and against the campaign once one is instantiated.
    /// Steps the update dispatcher once a frame.
    /// </summary>
    public class CampaignUnityLauncher : MonoBehaviour, IGameClientUnityLauncher, ICoroutineService
    {
        private IPlatform mPlatform;
        private IRuntimePlatform mRuntimePlatform;
        private BaseConfiguration mBaseConfiguration;
        private UpdateDispatcher mUpdateDispatcher;
        private IInputManager mInputManager;
        private PlatformNotificationManager mNotificationManager;
        private IInputController mInputController;
        private IOverGuiCheck mOverGuiCheck;
        private ISavegameStorage mSavegameStorage;
        private ISystemLayer mSystemLayer;
        private IProfileLayer mProfileLayer;
        private IDebugMenu mDebugMenu = new NullDebugMenu();
        private ConsoleModule mConsole;
        private CommandFinder mCommandFinder;
        private CommandProcessor mCommandProcessor;
        private readonly BindingRepository mBindings = new BindingRepository();

        public ICoroutineService CoroutineService { get { return this; } }
        public IDebugMenu DebugMenu { get { return mDebugMenu; } }

        /// <summary>
        /// The campaign's console is a tab of the debug menu (ConsoleModule), not a
        /// DebugMenuConsole, and the campaign game has no online client: both stay null.
        /// </summary>
        public IDebugMenuConsole DebugMenuConsole { get { return null; } }
        public IGameClientNonUnity GameClient { get { return null; } }

        /// <summary>
        /// The debug information is the version display shown in debug mode.
        /// </summary>
        public void HideDebugInfo(bool hide)
        {
            var versionDisplay = GetComponent<DebugVersionDisplay>();
            if (versionDisplay != null)
            {
                versionDisplay.enabled = !hide;
            }
        }

        /// <summary>
        /// Runs after every Awake of the scene, so the PlatformUnityLauncher has built the platform
        /// and the runtime platform.
        /// </summary>
        private void Start()
        {
            // Kept across scene loads, as the PlatformUnityLauncher is: the campaign's scene loads
            // are single-mode and run on this object's coroutines.
            DontDestroyOnLoad(gameObject);
            Logger.Default.Info(string.Format("{0}.{1}(): Starting campaign game", nameof(CampaignUnityLauncher), nameof(Start)));
            mPlatform = FindObjectOfType<PlatformUnityLauncher>().Platform;
            mPlatform.StartClient();
            // Input and the queue of the platform's notices come first, so that a configuration
            // that fails to load is reported too.
            mInputManager = new InputManager(1, this);
            mNotificationManager = new PlatformNotificationManager(mInputManager);
            mPlatform.PlatformNotification += mNotificationManager.Enqueue;
            mRuntimePlatform = CampaignRuntimePlatform.Instance;
            mRuntimePlatform.CreateConfigurationLoader().Load(OnConfigurationLoaded);
        }

        private void OnConfigurationLoaded(LoadResult<BaseConfiguration> result)
        {
            if (!result.Succeeded)
            {
                Logger.Default.Error(string.Format("{0}.{1}(): {2}", nameof(CampaignUnityLauncher), nameof(OnConfigurationLoaded), result.Error));
                mPlatform.ShowNotification(PlatformError.GameCouldNotBeLoaded, mRuntimePlatform.QuitGame);
                return;
            }
            mBaseConfiguration = result.Value;
            if (mBaseConfiguration.DebugMode)
            {
                gameObject.AddComponent<DebugVersionDisplay>().Version = mBaseConfiguration.Version;
                mDebugMenu = gameObject.AddComponent<DebugMenu>();
            }

            // The order the constructors ask for: dispatcher and input first, the storage on the
            // dispatcher, then the system layer on all of them.
            mUpdateDispatcher = new UpdateDispatcher(false);
            var unityFunctions = new InputUnityFunctionWrapper();
            var mouseButtons = new MouseInputBehavior(new MouseButtonController(mInputManager, 0), new MouseButtonController(mInputManager, 1), new MouseButtonController(mInputManager, 2));
            mInputController = new InputController(unityFunctions,
                new MouseInputController(unityFunctions, mouseButtons, mInputManager),
                new KeyboardInputController(unityFunctions, new KeyObserverFactory()));
            mInputManager.SetInputController(mInputController);
            mOverGuiCheck = new EventSystemOverGuiCheck(UnityEventSystem.Instance);
            mSavegameStorage = mPlatform.CreateSavegameStorage(mUpdateDispatcher);
            mUpdateDispatcher.Register(mPlatform);
            mUpdateDispatcher.Register(mInputManager);

            mSystemLayer = new SystemLayer(mRuntimePlatform, mPlatform, mBaseConfiguration, this, mInputController, mInputManager,
                mUpdateDispatcher, mOverGuiCheck, mSavegameStorage, mNotificationManager);

            // A splash sequence still playing in the scene holds the system UI's splash screen
            // back until it ends; the system layer reads the flag once its settings are loaded.
            var splashScreenManager = FindObjectOfType<SplashScreenManager>();
            if (splashScreenManager != null && !splashScreenManager.SplashScreenFinished)
            {
                mSystemLayer.WaitForSplashScreenFinished(true);
                splashScreenManager.OnSplashScreenFinished += OnSplashScreenFinished;
            }
            mSystemLayer.Instantiate().Then(p => OnSystemLayerInstantiated());
        }

        private void OnSplashScreenFinished()
        {
            mSystemLayer.WaitForSplashScreenFinished(false);
            (mSystemLayer.SystemUIViewModel as SystemUIViewModel)?.SetSplashScreenFinished(true);
        }

        /// <summary>
        /// The profile layer reads the static data, so the splash screen lets the player continue
        /// to it only once the static data is loaded.
        /// </summary>
        private void OnSystemLayerInstantiated()
        {
            mBindings.ConditionalBind(mSystemLayer.SystemUIViewModel.StaticDataLoaded,
                loaded => mSystemLayer.SystemUIViewModel.SplashScreen.CanContinue(BuildProfileLayer), loaded => loaded);
            mBindings.Initialize();
        }

        private void BuildProfileLayer()
        {
            mProfileLayer = new ProfileLayer(mSystemLayer, mRuntimePlatform, mBaseConfiguration, mInputController, mInputManager,
                mUpdateDispatcher, mSavegameStorage, mPlatform);
            if (mBaseConfiguration.DebugMode)
            {
                CreateConsole();
            }
            mProfileLayer.Instantiate().Then(p =>
            {
                // The campaign layer is only built here; the main menu instantiates it when a
                // campaign starts. The screens of the world map reach it through the UI factory.
                var campaignLayer = new CampaignLayer(mSystemLayer, mProfileLayer, OnCampaignLayerInstantiated,
                    mOverGuiCheck, mPlatform, mSavegameStorage);
                mSystemLayer.UIFactory.CampaignLayerCreated(campaignLayer);
                mProfileLayer.MainMenuManager.CampaignLayer = campaignLayer;
                mProfileLayer.MainMenuManager.LoadMainMenu(() => Logger.Default.Info(string.Format("{0}: main menu loaded", nameof(CampaignUnityLauncher))));
            });
        }

        /// <summary>
        /// The console's commands run against the profile until a campaign is instantiated.
        /// </summary>
        private void CreateConsole()
        {
            mCommandFinder = new CommandFinder(new[] { typeof(ACampaignCommand).Assembly });
            mCommandProcessor = new CommandProcessor(mCommandFinder);
            mConsole = new ConsoleModule(mCommandProcessor, mDebugMenu, mCommandFinder, mInputManager);
            mDebugMenu.AddTab("Console", mConsole);
            mCommandProcessor.CommandContextFactory = new ProfileCommandContextFactory(mConsole, mCommandFinder, mSystemLayer, mProfileLayer);
        }

        /// <summary>
        /// Runs each time the main menu instantiates its campaign layer for a campaign.
        /// </summary>
        private void OnCampaignLayerInstantiated()
        {
            Logger.Default.Info(string.Format("{0}: campaign layer instantiated", nameof(CampaignUnityLauncher)));
            if (mCommandProcessor != null)
            {
                ICampaignLayer campaignLayer = mProfileLayer.MainMenuManager.CampaignLayer;
                var debugMissionStarter = new DebugMissionStarter(campaignLayer.MissionController, mSystemLayer.SystemUIViewModel.GenericLoadingScreenViewModel);
                mCommandProcessor.CommandContextFactory = new CampaignCommandContextFactory(mConsole, mCommandFinder, campaignLayer.MetaSystemsContext,
                    campaignLayer.MissionController, debugMissionStarter, mProfileLayer.SavegameManager, mSystemLayer, mProfileLayer, campaignLayer.MultiplayerManager);
                mCommandProcessor.RefreshContext();
            }
        }

        private void Update()
        {
            if (mUpdateDispatcher != null)
            {
                mUpdateDispatcher.Update(new DeltaTime(Time.deltaTime, Time.fixedDeltaTime));
            }
        }

        private void OnDestroy()
        {
            // The reverse of the build order.
            mBindings.Dispose();
            if (mProfileLayer != null)
            {
                mProfileLayer.Dispose();
            }
            if (mSystemLayer != null)
            {
                mSystemLayer.Dispose();
            }
            if (mUpdateDispatcher != null)
            {
                mUpdateDispatcher.Dispose();
            }
        }

        Coroutine ICoroutineService.StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }
    }
}
