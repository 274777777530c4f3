/*
 * Supplies the Android implementations of the runtime platform services: file and level loaders,
 * localization loading, mobile input and camera controllers, tracking, login and in-app
 * purchasing. Call OnConfigurationLoaded before Tracking, Configuration, LocalizationLoader,
 * OpenRateTheGameDialogue or CreateLoginManager, because all of them read mBaseConfiguration.
 * CreateConfigurationLoader does not need the configuration and can run before it is loaded.
 * OnConfigurationLoaded also picks the app store object, and account sessions reported through
 * CreateLoginManager's callback are forwarded to that store.
 */
using Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.Internal;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.AccountSystem;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.DataMining;
using RENSAREN.Client.Instrumentations;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.PushNotifications;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.GamingPlatform;
using RENSAREN.Client.Localization;
using RENSAREN.Client.Metagameplay.HardCurrency;
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ConsoleButtonUI;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Camera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Dalvevio.Unity;
using Dalvevio.AccountSystem.Client;
using BaseConfiguration = RENSAREN.Client.Interfaces.Configuration.BaseConfiguration;
using IConfigurationLoader = RENSAREN.Client.Interfaces.ResourceLoading.IConfigurationLoader;
using IConsoleInputMapping = RENSAREN.Client.Interfaces.UserInterface.IConsoleInputMapping;
using ILevelLoader = RENSAREN.Client.Interfaces.Mission.ILevelLoader;

namespace RENSAREN.Client.RuntimePlatforms {
	public class AndroidPlatform : Interfaces.RuntimePlatforms.IRuntimePlatform {
		private readonly ICoroutineService mCoroutineService;
		private readonly IAPlayContainment mAPlayContainment;
		private readonly IRemoteFileLoader mRemoteFileLoader;
		/// <summary>
		/// Null until OnConfigurationLoaded runs; afterwards holds the most recently loaded
		/// configuration.
		/// </summary>
		private BaseConfiguration mBaseConfiguration;
		private readonly IPushwooshBridge mPushwooshBridge;
		/// <summary>
		/// Built on first read of Tracking and then reused, so it reflects the configuration
		/// present at that moment.
		/// </summary>
		private IPlatformSpecificDatamining mTracking;
		/// <summary>
		/// Set by OnConfigurationLoaded from AndroidStoreChooser; OnAccountSystemSessionReceived
		/// depends on it already being set.
		/// </summary>
		private IAndroidStore mAndroidStore;

		public AndroidPlatform(ICoroutineService coroutineService,
							   IAPlayContainment aPlayContainment,
							   IRemoteFileLoader remoteFileLoader,
		                       IPushwooshBridge pushwooshBridge) {
			mPushwooshBridge = pushwooshBridge;
			mCoroutineService = coroutineService;
			mAPlayContainment = aPlayContainment;
			mRemoteFileLoader = remoteFileLoader;
		}

		public bool IsRateDialogueEnabled {
			get { return true; }
		}

		public bool IsMobile {
			get { return true; }
		}

		/// <summary>
		/// Lazily builds a multiplexer that holds zero, one or two trackers depending on two
		/// configuration flags. For example, with UseNoPlayNoFun true and UsePartyTrack false, it
		/// holds only NoPlayNoFunTracking. Later configuration changes do not rebuild it.
		/// </summary>
		public IPlatformSpecificDatamining Tracking {
			get {
				if (mTracking == null) {
					PlatformSpecificDataminingMultiplexer tracking = new PlatformSpecificDataminingMultiplexer();
					if (mBaseConfiguration.UseNoPlayNoFun)
						tracking.Add(new NoPlayNoFunTracking());

					if (mBaseConfiguration.PartyTrack.UsePartyTrack)
						tracking.Add(new PartyTracking(mBaseConfiguration.PartyTrack));

					mTracking = tracking;
				}
				return mTracking;
			}
		}

		/// <summary>
		/// Each read builds a new ConfigurationAssembly from the loaded configuration, the current
		/// LocalizationManager language and the platform name "Android", and returns its parsed
		/// info.
		/// </summary>
		public string Configuration {
			get {
				ConfigurationAssembly configuration = new ConfigurationAssembly(mBaseConfiguration,
																				LocalizationManager.Instance.Language,
																				"Android");
				return configuration.ParseInfo();
			}
		}

		/// <summary>
		/// Each read creates a new loader that reads from the "localization" folder under the
		/// streaming assets path and uses the configured default language in the chooser.
		/// </summary>
		public Dalvevio.Unity.LocalizationManagment.ILocalizationLoader LocalizationLoader {
			get {
				MobileLocalizationChooser mobileLocalizationChooser =
					new MobileLocalizationChooser(mBaseConfiguration.DefaultLanguage);
				LocalStreamedFileLoader fileLoader =
					new LocalStreamedFileLoader(Application.streamingAssetsPath + "/localization", mCoroutineService);
				return new RuntimeLocalizationLoader(mobileLocalizationChooser, fileLoader);
			}
		}

		/// <summary>
		/// Returns a new loader rooted at the streaming assets path on each read; CreateLevelLoader
		/// uses it as one of its two sources.
		/// </summary>
		public IRemoteFileLoader StreamingAssetLoader {
			get { return new LocalStreamedFileLoader(Application.streamingAssetsPath, mCoroutineService); }
		}

		public bool UseAssetBundleCaching {
			get { return true; }
		}

		public IConfigurationLoader CreateConfigurationLoader() {
			// Loads the base configuration from a fixed resource path with a local loader and a
			// remote loader that has an empty base path. The 0 sits where CreateLevelLoader passes
			// the build number. The last two arguments are passed as null.
			return new ResourceLoading.DefaultConfigurationLoader("Mobile_Access_TMP/clientBaseConfig",
												  new LocalFileLoader(),
												  new RemoteFileLoader(string.Empty, mCoroutineService, 0, UseAssetBundleCaching),
												  null,
												  null);
		}

		public ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration) {
			// A null or empty external path keeps the injected remote loader. Otherwise levels
			// come from a MultiLocationFileLoader over streaming assets and a remote loader at
			// that path, with the build number and caching flag passed to the remote loader.
			if (string.IsNullOrEmpty(baseConfiguration.ExternalLevelAssetBundlePath)) {
				return new Mission.LevelLoader(mCoroutineService, mRemoteFileLoader);
			}

			RemoteFileLoader loader = new RemoteFileLoader(baseConfiguration.ExternalLevelAssetBundlePath,
														   mCoroutineService,
														   baseConfiguration.BuildNumber,
														   UseAssetBundleCaching);
			return new Mission.LevelLoader(mCoroutineService, new MultiLocationFileLoader(StreamingAssetLoader, loader));
		}

		public IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController,
		                                                      ILogicRoot logicRoot) {
			// The console mapping is an on-screen button panel, and the inputController argument
			// is not used.
			ConsoleButtonUILogic logic = new ConsoleButtonUILogic(null);
			// The panel is attached to a top-right anchor, offset by -0.05 on each axis, before
			// Show is called.
			logicRoot.AttachPanelToAnchor(logic,
			                              logicRoot.CreateAnchor(UIAnchor.Side.TopRight,
			                                                     new Vector2(-0.05f, -0.05f),
			                                                     null,
			                                                     Vector2.zero));
			logic.Show();

			return logic;
		}

		public IInputMapping CreateInputMapping(IInputController inputController) {
			return new MobileInputMapping(inputController);
		}

		public ICellDragController CreateCellDragController(IInputMapping inputMapping,
		                                                    IUnityCameraController cameraController,
		                                                    ICameraControllerModule borderScrollingModule,
		                                                    IRuntimeGrid runtimeGrid,
		                                                    ILogicRoot logicRoot) {
			DragController dragController =
				new DragController(new DefaultCameraPlaneProjection(cameraController));
			// Cell drags are registered on the given input mapping, with points projected onto the
			// camera plane.
			dragController.RegisterCellDrag(inputMapping);

			// The controller is returned disabled, so the caller has to enable it before drags
			// take effect.
			return new MobileCellDragController(dragController, runtimeGrid, borderScrollingModule) {Enabled = false};
		}

		public ISkillCameraController CreateSkillCameraController(IUnityCameraController camera,
		                                                          ICameraControllerModule cameraInputModule,
		                                                          IRuntimeGrid grid) {
			return new MobileSkillCameraController(camera, cameraInputModule, grid);
		}

		public IInputController CreateInputController(BaseConfiguration configuration) {
			return MobileInputControllerFactory.CreateInputController(configuration);
		}

		/// <summary>
		/// Stores the configuration and chooses a new store object on every call, then passes the
		/// configuration on to that store.
		/// </summary>
		public virtual void OnConfigurationLoaded(BaseConfiguration baseConfiguration) {
			mBaseConfiguration = baseConfiguration;

			AndroidStoreChooser storeChooser = new AndroidStoreChooser();
			mAndroidStore = storeChooser.GetAndroidStore(baseConfiguration);
			mAndroidStore.OnConfigurationLoaded(baseConfiguration);
		}

		public IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem) {
			return new AccountSystemInAppPurchaseServiceProvider(accountSystem);
		}

		public void OpenRateTheGameDialogue() {
			Logger.Warning("Trying to open rate the game dialogue on Android platform!");
			// Opens the configured Google store link in the system browser after logging a
			// warning.
			Application.OpenURL(mBaseConfiguration.GoogleStoreLink);
		}

		public void QuitOrReloadGame() {
			// Only logs an error; the game keeps running.
			Logger.Error("Quitting game on android not allowed!");
		}

		public IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping,
		                                                        IUnityCameraController cameraController,
		                                                        IGridCoordinateMapper gridCoordinateMapper) {
			// The inputs are ignored and a tracker without behaviour is returned.
			return new NullMousePositionTracker();
		}

		public IAccountSystemCommunication CreateLoginManager(IAccountSystemService accountSystemService,
		                                                      IGamingPlatformDataProvider gamingPlatformDataProvider,
		                                                      BaseConfiguration baseConfiguration,
		                                                      IFacebookProvider facebookProvider,
		                                                      IInstrumentation instrumentation) {
			// The adapter uses a device identifier keyed with "Android" and a Pushwoosh client
			// around the bridge. Reading Tracking here builds the tracker if it is not built yet.
			// The session callback captures the baseConfiguration argument, not the
			// mBaseConfiguration field.
			return new AccountSystemServiceAdapter(accountSystemService,
												   mAPlayContainment,
												   new DefaultDataProvider(),
												   new UnityPlayerPrefsDeviceIdentifier("Android"),
												   session => OnAccountSystemSessionReceived(session, baseConfiguration),
			                                       new PushWooshClient(mPushwooshBridge),
			                                       facebookProvider,
			                                       Tracking,
			                                       instrumentation);
		}

		/// <summary>
		/// Hands the session to the store chosen in OnConfigurationLoaded, so each store can attach
		/// its own billing client.
		/// </summary>
		private void OnAccountSystemSessionReceived(IAccountSystemSession session, BaseConfiguration baseConfiguration) {
			mAndroidStore.OnAccountSystemSessionReceived(session, baseConfiguration);
		}
	}
}
