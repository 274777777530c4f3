/*
 * Supplies the iOS-specific services of the client: loaders, input mappings, camera and drag
 * controllers, tracking and the account-system adapter. These are built from the coroutine
 * service, containment, remote file loader and push bridge passed to the constructor. Several
 * members read mBaseConfiguration, which only OnConfigurationLoaded sets, so that call must come
 * before Tracking, LocalizationLoader, Configuration, OpenRateTheGameDialogue or
 * CreateLoginManager are used. CreateConfigurationLoader does not depend on it. Tracking is built
 * once and cached, while the loader properties create new objects on every read.
 */
using RENSAREN.Client.AccountSystem;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.DataMining;
using RENSAREN.Client.GamingPlatform;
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
using Dalvevio.AccountSystem.Client;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using UnityEngine;
using ILogger = RENSAREN.Core.Compability.Interfaces.Logging.ILogger;
using BaseConfiguration = RENSAREN.Client.Interfaces.Configuration.BaseConfiguration;
using IConfigurationLoader = RENSAREN.Client.Interfaces.ResourceLoading.IConfigurationLoader;
using IConsoleInputMapping = RENSAREN.Client.Interfaces.UserInterface.IConsoleInputMapping;
using ILevelLoader = RENSAREN.Client.Interfaces.Mission.ILevelLoader;
namespace RENSAREN.Client.RuntimePlatforms
{
	public class IOSPlatform : Interfaces.RuntimePlatforms.IRuntimePlatform
	{
		private readonly ICoroutineService mCoroutineService;

		private readonly IAPlayContainment mAPlayContainment;

		private readonly IRemoteFileLoader mRemoteFileLoader;

		/// <summary>
		/// Null until OnConfigurationLoaded runs, so members that dereference it throw a
		/// NullReferenceException if they are used earlier.
		/// </summary>
		private BaseConfiguration mBaseConfiguration;

		private IPushwooshBridge mPushwooshBridge;

		/// <summary>
		/// Filled lazily by Tracking and kept afterwards. A later call to OnConfigurationLoaded
		/// does not rebuild it.
		/// </summary>
		private IPlatformSpecificDatamining mTracking;

		public IOSPlatform(ICoroutineService coroutineService, IAPlayContainment aPlayContainment, IRemoteFileLoader remoteFileLoader, IPushwooshBridge pushwooshBridge)
		{
			mCoroutineService = coroutineService;
			mAPlayContainment = aPlayContainment;
			mRemoteFileLoader = remoteFileLoader;
			mPushwooshBridge = pushwooshBridge;
		}

		/// <summary>
		/// This platform reports fixed values: the rate dialogue, mobile mode, asset bundle caching
		/// and auto height are all always true.
		/// </summary>
		public bool IsRateDialogueEnabled { get
		{
			return true;
		}}

    public bool IsMobile {
 get
{
return true;
}
}
		public IPlatformSpecificDatamining Tracking
		{
			get
			{
				// Built on the first read only. If both configuration flags are off, the
				// multiplexer is cached with no entries.
				if (mTracking == null)
				{
					PlatformSpecificDataminingMultiplexer tracking = new PlatformSpecificDataminingMultiplexer();
					if (mBaseConfiguration.UseNoPlayNoFun)
					{
                        tracking.Add(new NoPlayNoFunTracking());
					}
					if (mBaseConfiguration.PartyTrack.UsePartyTrack)
					{
						tracking.Add(new PartyTracking(mBaseConfiguration.PartyTrack));
					}
					mTracking = tracking;
				}
				return mTracking;
			}
		}

		/// <summary>
		/// Every read creates a new chooser and loader pair, with the configured default language
		/// passed to the chooser.
		/// </summary>
		public Dalvevio.Unity.LocalizationManagment.ILocalizationLoader LocalizationLoader
		{
			get
			{
				MobileLocalizationChooser localizationMethod = new MobileLocalizationChooser(mBaseConfiguration.DefaultLanguage);
			    // Localization files come from the localization subfolder of the streaming assets
			    // path, addressed as a file URL.
			    LocalStreamedFileLoader remoteFileLoader = new LocalStreamedFileLoader("file:///" + Application.streamingAssetsPath + "/localization", mCoroutineService);
				return new RuntimeLocalizationLoader(localizationMethod, remoteFileLoader);
			}
		}

		public string Configuration
		{
			get
			{
				// Combines the base configuration, the language currently held by the
				// LocalizationManager singleton and the fixed platform tag iOS.
				ConfigurationAssembly buildConfiguration = new ConfigurationAssembly(mBaseConfiguration, LocalizationManager.Instance.Language, "iOS");
				return buildConfiguration.ParseInfo();
			}
		}

		public IRemoteFileLoader StreamingAssetLoader
		{
			get
			{
				// The base is the streaming assets folder itself, unlike the localization loader,
				// which points at its subfolder.
				string streamingAssetsPath = "file:///" + Application.streamingAssetsPath + "/";
				return new LocalStreamedFileLoader(streamingAssetsPath, mCoroutineService);
			}
		}

		public bool UseAssetBundleCaching
		{
			get
			{
				return true;
			}
		}

		public IConfigurationLoader CreateConfigurationLoader()
		{
			// Needs no loaded configuration, so it passes fixed arguments: a resource path, an
			// empty remote base path, build number 0, the caching flag and two null arguments.
			return new ResourceLoading.DefaultConfigurationLoader("Mobile_Access_TMP/clientBaseConfig", new LocalFileLoader(), new RemoteFileLoader(string.Empty, mCoroutineService, 0, UseAssetBundleCaching), null, null);
		}

		public ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration)
		{
			// When no external bundle path is configured, levels are loaded only through the
			// loader given to the constructor.
			if (string.IsNullOrEmpty(baseConfiguration.ExternalLevelAssetBundlePath))
			{
				return new Mission.LevelLoader(mCoroutineService, mRemoteFileLoader);
			}

			// Otherwise the external location is keyed by the configured build number and uses
			// caching. The streaming asset loader is placed first in the array.
			RemoteFileLoader externalLevels = new RemoteFileLoader(baseConfiguration.ExternalLevelAssetBundlePath, mCoroutineService, baseConfiguration.BuildNumber, UseAssetBundleCaching);
			MultiLocationFileLoader remoteFileLoader = new MultiLocationFileLoader(new IRemoteFileLoader[] { StreamingAssetLoader, externalLevels });
			return new Mission.LevelLoader(mCoroutineService, remoteFileLoader);
		}

		public IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController, ILogicRoot logicRoot)
		{
			// The button panel is anchored at the bottom-right corner, offset by -0.05 on both
			// axes, and shown before it is returned.
			ConsoleButtonUILogic consoleInputButton = new ConsoleButtonUILogic(null);
			logicRoot.AttachPanelToAnchor(consoleInputButton, logicRoot.CreateAnchor(UIAnchor.Side.BottomRight, new Vector2(-0.05f, -0.05f), null, Vector2.zero));
			consoleInputButton.Show();
            return consoleInputButton;
		}

		public IInputMapping CreateInputMapping(IInputController inputController)
		{
			return new MobileInputMapping(inputController);
		}

		public ICellDragController CreateCellDragController(IInputMapping inputMapping, IUnityCameraController cameraController, ICameraControllerModule borderScrollingModule, IRuntimeGrid runtimeGrid, ILogicRoot logicRoot)
		{
			// Tile drags are projected onto the camera plane and registered on the input mapping
			// before the drag controller is wrapped. The returned controller starts disabled, so a
			// caller has to enable it.
			DragController interactWithTileDragController = new DragController(new DefaultCameraPlaneProjection(cameraController));
			interactWithTileDragController.RegisterCellDrag(inputMapping);
			return new MobileCellDragController(interactWithTileDragController, runtimeGrid, borderScrollingModule){Enabled = false};
		}

		public ISkillCameraController CreateSkillCameraController(IUnityCameraController camera, ICameraControllerModule cameraInputModule, IRuntimeGrid grid)
		{
			return new MobileSkillCameraController(camera, cameraInputModule, grid);
		}

		public IInputController CreateInputController(BaseConfiguration configuration)
		{
			return MobileInputControllerFactory.CreateInputController(configuration);
		}

		public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
		{
			// Only stores the reference. A Tracking instance that was already built keeps the
			// settings it was created with.
			mBaseConfiguration = baseConfiguration;
		}

		public IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem)
		{
			return new AccountSystemInAppPurchaseServiceProvider(accountSystem);
		}

		public void OpenRateTheGameDialogue()
		{
			// Logs a warning and then opens the store link from the loaded configuration.
			Logger.Warning("Trying to open rate the game dialogue on iOS platform!");
			Application.OpenURL(mBaseConfiguration.AppleStoreLink);
		}

		public void QuitOrReloadGame()
		{
            // Only logs an error, so the game keeps running after this call.
            Logger.Error("Quitting game on iOS manually not allowed!");
		}

		public IAccountSystemCommunication CreateLoginManager(IAccountSystemService accountSystemService, IGamingPlatformDataProvider gamingPlatformDataProvider, BaseConfiguration baseConfiguration, IFacebookProvider facebookProvider, IInstrumentation instrumentation)
		{
			// Reading Tracking here requires the configuration to be loaded unless tracking was
			// built earlier. The device identifier is tagged iOS, and received sessions go to
			// OnAccountSystemSessionReceived.
			return new AccountSystemServiceAdapter(accountSystemService,
				                                   mAPlayContainment,
				                                   new DefaultDataProvider(), 
				                                   new UnityPlayerPrefsDeviceIdentifier("iOS"),
				                                   OnAccountSystemSessionReceived,
				                                   new PushWooshClient(mPushwooshBridge),
				                                   facebookProvider,
				                                   Tracking,
				                                   instrumentation);
		}

		public IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping, IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper)
		{
			// Returns a tracker that does nothing, whatever arguments are passed.
			return new NullMousePositionTracker();
		}

		/// <summary>
		/// Intentionally takes no action when a session arrives from the account system adapter.
		/// </summary>
		private void OnAccountSystemSessionReceived(IAccountSystemSession session)
		{

		}
		public bool IsAutoHeight { get { return true; } }
	}
}
