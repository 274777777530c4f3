/*
 * Supplies the plain Unity build of the runtime platform: fixed capability flags plus factories
 * for loaders, input, camera, drag, mouse tracking, login and purchase objects. Loading reads
 * local files under the streaming assets folder or remote files under the base URL given at
 * construction. The base configuration is held in one mutable field that is null until
 * OnConfigurationLoaded runs, so Configuration and LocalizationLoader only work after that call.
 * CreateConfigurationLoader and CreateLevelLoader do not read that field, so they can run before
 * the configuration is stored. The tracking object is created lazily and shared with the login
 * manager.
 */
using Dalvevio.AccountSystem.Client;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.DataMining;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.PushNotifications;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Localization;
using RENSAREN.Client.Metagameplay.HardCurrency;
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Camera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using AccountSystemServiceAdapter = RENSAREN.Client.AccountSystem.AccountSystemServiceAdapter;
using DefaultMousePositionTracker = RENSAREN.Client.UserInterface.DefaultMousePositionTracker;
using UnityPlayerPrefsDeviceIdentifier = RENSAREN.Client.AccountSystem.UnityPlayerPrefsDeviceIdentifier;
using BaseConfiguration = RENSAREN.Client.Interfaces.Configuration.BaseConfiguration;
using IConfigurationLoader = RENSAREN.Client.Interfaces.ResourceLoading.IConfigurationLoader;
using IConsoleInputMapping = RENSAREN.Client.Interfaces.UserInterface.IConsoleInputMapping;
using IInputController = RENSAREN.UnityCommons.Interfaces.Input.IInputController;
using ILevelLoader = RENSAREN.Client.Interfaces.Mission.ILevelLoader;

namespace RENSAREN.Client.RuntimePlatforms
{
	public class UnityRuntimePlatform : Interfaces.RuntimePlatforms.IRuntimePlatform
	{
		private readonly ICoroutineService mCoroutineService;
		private readonly string mRemoteFileLoaderBaseUrl;
		private readonly IAPlayContainment mAPlayContainment;
		/// <summary>
		/// Assigned only by OnConfigurationLoaded; read by Configuration and LocalizationLoader.
		/// </summary>
		private BaseConfiguration mBaseConfiguration;
		/// <summary>
		/// Filled on first access to Tracking and then reused.
		/// </summary>
		private IPlatformSpecificDatamining mTracking;

		public UnityRuntimePlatform(ICoroutineService coroutineService, string remoteFileLoaderBaseUrl, IAPlayContainment aPlayContainment) 
		{
			mCoroutineService = coroutineService;
			mRemoteFileLoaderBaseUrl = remoteFileLoaderBaseUrl;
			mAPlayContainment = aPlayContainment;
		}

		/// <summary>
		/// Fixed at false; OpenRateTheGameDialogue only logs a warning on this platform.
		/// </summary>
		public bool IsRateDialogueEnabled { get { return false; } }
		public bool IsMobile { get { return false; } }

		/// <summary>
		/// The first access creates a NullDatamining and caches it, so every later caller,
		/// including CreateLoginManager, gets the same instance.
		/// </summary>
		public IPlatformSpecificDatamining Tracking { get { return mTracking ?? (mTracking = new NullDatamining()); } }

		public string Configuration
		{
			get
			{
				// Rebuilt on every read from the current language of the localization singleton,
				// so a language change shows up in the next result.
				var localization = LocalizationManager.Instance.Language;
				// "Editor" is passed as a fixed third argument together with the stored
				// configuration.
				return new ConfigurationAssembly(mBaseConfiguration, localization, "Editor").ParseInfo();
			}
		}

		public IRemoteFileLoader StreamingAssetLoader
		{
			get { return new LocalStreamedFileLoader("file:///" + Application.streamingAssetsPath, mCoroutineService); }
		}

		/// <summary>
		/// Passed to every RemoteFileLoader built in CreateConfigurationLoader and
		/// CreateLevelLoader.
		/// </summary>
		public bool UseAssetBundleCaching { get { return true; } }

		public Dalvevio.Unity.LocalizationManagment.ILocalizationLoader LocalizationLoader
		{
			get
			{
				// Dereferences mBaseConfiguration, so reading this property before
				// OnConfigurationLoaded throws a NullReferenceException.
				var defaultLanguage = new ConfigurationLocalizationChooser(mBaseConfiguration.DefaultLanguage);
				// Localization files are read from the "localization" subfolder of the streaming
				// assets path.
				var localizationLoader = new LocalStreamedFileLoader("file:///" + Application.streamingAssetsPath + "/localization", mCoroutineService);
				return new RuntimeLocalizationLoader(defaultLanguage, localizationLoader);
			}
		}

		public IConfigurationLoader CreateConfigurationLoader()
		{
			// Two remote loaders are built: one rooted at the base URL and one with an empty base.
			// Both pass 0 where CreateLevelLoader passes the build number.
			return new ResourceLoading.DefaultConfigurationLoader(
				"clientBaseConfig.xml",
				new RemoteFileLoader(mRemoteFileLoaderBaseUrl, mCoroutineService, 0, UseAssetBundleCaching),
				new RemoteFileLoader(string.Empty, mCoroutineService, 0, UseAssetBundleCaching));
		}

		public ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration)
		{
			// The build number comes from the configuration passed in, not the stored field, so
			// this works before OnConfigurationLoaded.
			return new Mission.LevelLoader(mCoroutineService, new RemoteFileLoader(mRemoteFileLoaderBaseUrl, mCoroutineService, baseConfiguration.BuildNumber, UseAssetBundleCaching));
		}

		public IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController, ILogicRoot logicRoot)
		{
			return new DefaultConsoleInputMapping(inputController);
		}

		public IInputMapping CreateInputMapping(IInputController inputController)
		{
			return new DefaultInputMapping(inputController);
		}

		public ICellDragController CreateCellDragController(IInputMapping inputMapping, IUnityCameraController cameraController, ICameraControllerModule borderScrollingModule, IRuntimeGrid runtimeGrid, ILogicRoot logicRoot)
		{
			// Drag positions are projected onto the camera plane of the given camera controller.
			var dragController = new DragController(new DefaultCameraPlaneProjection(cameraController));
			// Cell drag is registered on the input mapping before the controller is wrapped, so
			// the returned object receives drags from that mapping.
			dragController.RegisterCellDrag(inputMapping);
			return new DefaultCellDragController(dragController, runtimeGrid, borderScrollingModule, logicRoot);
		}

		public ISkillCameraController CreateSkillCameraController(IUnityCameraController camera, ICameraControllerModule cameraInputModule, IRuntimeGrid grid)
		{
			return new DefaultSkillCameraController(camera, grid);
		}

		public IInputController CreateInputController(BaseConfiguration configuration)
		{
			return DefaultInputControllerFactory.CreateInputController();
		}

		public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
		{
			// Enables Configuration and LocalizationLoader, which both depend on this field.
			mBaseConfiguration = baseConfiguration;
		}

		public IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem)
		{
			return new EditorInAppPurchaseServiceProvider();
		}

		public void OpenRateTheGameDialogue()
		{
			// No dialogue opens; the call only logs a warning.
			Logger.Warning("Trying to open rate the game dialogue on UnityRuntime platform!");
		}

		public void QuitOrReloadGame()
		{
			// Neither quits nor reloads; the call only logs an error.
			Logger.Error("Quitting game in editor not allowed!");
		}

		public IAccountSystemCommunication CreateLoginManager(IAccountSystemService accountSystemService, IGamingPlatformDataProvider gamingPlatformDataProvider, BaseConfiguration baseConfiguration, IFacebookProvider facebookProvider, IInstrumentation instrumentation)
		{
			// The device identifier is kept in Unity player prefs under "Editor", the session
			// callback does nothing, and push notifications use a null client. The tracking object
			// is the lazily cached one from Tracking.
			return new AccountSystemServiceAdapter(accountSystemService, mAPlayContainment, gamingPlatformDataProvider, new UnityPlayerPrefsDeviceIdentifier("Editor"), session => { }, new PushNotificationNullClient(), facebookProvider, Tracking, instrumentation);
		}

		public IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping, IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper)
		{
			// Uses the same camera-plane projection type as the drag controller, so mouse and drag
			// positions are mapped the same way before grid conversion.
			return new DefaultMousePositionTracker(inputMapping, new DefaultCameraPlaneProjection(cameraController), gridCoordinateMapper);
		}

		public bool IsAutoHeight { get { return false; } }
	}
}
