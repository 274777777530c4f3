/*
 * Bundles platform-specific flags, loaders and factories: it exposes localization, tracking and
 * streaming asset loaders, and creates the configuration loader, level loader, input controller
 * and mappings, drag and mouse tracking, skill camera, login manager and in-app purchase provider.
 * Several factories take each other's products, so creation runs as a chain: the input controller
 * feeds both input mappings, and the input mapping, with camera controllers and grid parts, feeds
 * the cell drag controller and mouse position tracker. The base configuration flows into the level
 * loader, input controller and login manager, and the login manager's result is what the purchase
 * provider factory takes.
 */
using Dalvevio.AccountSystem.Client;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.Client.Interfaces.RuntimePlatforms
{
    /// <summary>
    /// A runtime Platform provides all platform specific tasks and contains their platform specific implementation.
    /// </summary>
    public interface IRuntimePlatform
    {
        bool IsRateDialogueEnabled { get; }
        bool IsMobile { get; }
        ILocalizationLoader LocalizationLoader { get; }
        IPlatformSpecificDatamining Tracking { get; }
        /// <summary>
        /// A plain string, separate from the BaseConfiguration objects the factories take.
        /// </summary>
        string Configuration { get; }
        IRemoteFileLoader StreamingAssetLoader { get; }
        bool UseAssetBundleCaching { get; }
        IConfigurationLoader CreateConfigurationLoader();
        ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration);
        IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController, ILogicRoot logicRoot);
        IInputMapping CreateInputMapping(IInputController inputController);
        ICellDragController CreateCellDragController(IInputMapping inputMapping, IUnityCameraController cameraController, ICameraControllerModule borderScrollingModule, IRuntimeGrid runtimeGrid, ILogicRoot logicRoot);
        IAccountSystemCommunication CreateLoginManager(IAccountSystemService accountSystemService, IGamingPlatformDataProvider gamingPlatformDataProvider, BaseConfiguration baseConfiguration, IFacebookProvider facebookProvider, IInstrumentation instrumentation);
        /// <summary>
        /// Unlike the drag controller, this takes a grid coordinate mapper in place of the runtime
        /// grid and logic root.
        /// </summary>
        IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping, IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper);
        /// <summary>
        /// Needs the same camera controller type as the drag controller, plus a camera module and
        /// the runtime grid.
        /// </summary>
        ISkillCameraController CreateSkillCameraController(IUnityCameraController camera, ICameraControllerModule cameraInputModule, IRuntimeGrid grid);
        IInputController CreateInputController(BaseConfiguration configuration);
        void OnConfigurationLoaded(BaseConfiguration baseConfiguration);
        IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem);

        void OpenRateTheGameDialogue();

        void QuitOrReloadGame();
    }
}
