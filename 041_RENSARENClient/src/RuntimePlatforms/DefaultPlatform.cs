/*
 * Describes a non-mobile runtime platform whose rate dialogue is disabled.
 */
using System;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.AccountSystem.Client;

namespace RENSAREN.Client.RuntimePlatforms
{
	public class DefaultPlatform : Interfaces.RuntimePlatforms.IRuntimePlatform
	{
		/// <summary>
		/// Returns false, so callers that check this flag do not offer the rate dialogue on this
		/// platform.
		/// </summary>
		public bool IsRateDialogueEnabled
		{
			get { return false; }
		}

		/// <summary>
		/// Returns false, which marks this platform as non-mobile for callers that branch on it.
		/// </summary>
		public bool IsMobile
		{
			get { return false; }
		}

		/// <summary>
		/// Only a private setter exists and no member of this class assigns it, so reads return
		/// null.
		/// </summary>
		public Dalvevio.Unity.LocalizationManagment.ILocalizationLoader LocalizationLoader
		{
			get; private set;
		}

		/// <summary>
		/// Only a private setter exists and no member of this class assigns it, so reads return
		/// null.
		/// </summary>
		public IPlatformSpecificDatamining Tracking
		{
			get; private set;
		}

		/// <summary>
		/// Only a private setter exists and no member of this class assigns it, so reads return
		/// null.
		/// </summary>
		public string Configuration
		{
			get; private set;
		}

		public IRemoteFileLoader StreamingAssetLoader
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Only a private setter exists and no member of this class assigns it, so reads return
		/// false.
		/// </summary>
		public bool UseAssetBundleCaching { get; private set; }

		public IConfigurationLoader CreateConfigurationLoader()
		{
			throw new NotImplementedException();
		}

		public ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration)
		{
			throw new NotImplementedException();
		}

		public IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController, ILogicRoot logicRoot)
		{
			throw new NotImplementedException();
		}

		public IInputMapping CreateInputMapping(IInputController inputController)
		{
			throw new NotImplementedException();
		}

		public ICellDragController CreateCellDragController(IInputMapping inputMapping,
		                                                    IUnityCameraController cameraController,
		                                                    ICameraControllerModule borderScrollingModule,
		                                                    IRuntimeGrid runtimeGrid,
		                                                    ILogicRoot logicRoot)
		{
			throw new NotImplementedException();
		}

		public IAccountSystemCommunication CreateLoginManager(IAccountSystemService accountSystemService,
		                                                      IGamingPlatformDataProvider gamingPlatformDataProvider,
		                                                      BaseConfiguration baseConfiguration,
		                                                      IFacebookProvider facebookProvider,
		                                                      IInstrumentation instrumentation)
		{
			throw new NotImplementedException();
		}

		public IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping,
		                                                        IUnityCameraController cameraController,
		                                                        IGridCoordinateMapper gridCoordinateMapper)
		{
			throw new NotImplementedException();
		}

		public ISkillCameraController CreateSkillCameraController(IUnityCameraController camera,
		                                                          ICameraControllerModule cameraInputModule,
		                                                          IRuntimeGrid grid)
		{
			throw new NotImplementedException();
		}

		public IInputController CreateInputController(BaseConfiguration configuration)
		{
			throw new NotImplementedException();
		}

		public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
		{
			throw new NotImplementedException();
		}

		public IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem) {
			throw new NotImplementedException();
		}

		public void OpenRateTheGameDialogue() {
			throw new NotImplementedException();
		}

		public void QuitOrReloadGame() {
			throw new NotImplementedException();
		}
	}
}
