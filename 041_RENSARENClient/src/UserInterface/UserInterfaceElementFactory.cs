/*
 * Builds user interface scenes, input helpers and camera-related controllers for the client, all
 * sharing one logic root and one UI context created in the constructor. Platform-specific objects
 * are delegated to the runtime platform: input controllers, drag controllers and mouse trackers.
 * Combat screens are delegated to a combat UI factory, and dynamic windows to lookups keyed by id.
 * Scene and window objects are created anew on each call and handed the shared logic root, and
 * some also receive the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadingCombatScene;
using RENSAREN.Client.Interfaces.UserInterface.LoadingScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessageScene;
using RENSAREN.Client.Interfaces.UserInterface.ReadyScene;
using RENSAREN.Client.Interfaces.UserInterface.RotationJoinScene;
using RENSAREN.Client.Interfaces.UserInterface.RotationLeaveScene;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.UserInterface.IpInputGui;
using RENSAREN.Client.UserInterface.LoadingCombatScene;
using RENSAREN.Client.UserInterface.LoadingScene;
using RENSAREN.Client.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.UserInterface.PlayerStatusMessageScene;
using RENSAREN.Client.UserInterface.ReadyScene;
using RENSAREN.Client.UserInterface.RotationJoinScene;
using RENSAREN.Client.UserInterface.RotationLeaveScene;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.UnityCommons.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Also serves as the dynamic window controller, exposing the input controller, input mapping,
    /// NGUI camera, logic root and UI configuration as properties.
    /// </summary>
    public class UserInterfaceElementFactory : Interfaces.UserInterface.IUserInterfaceElementFactory, IDynamicWindowController
    {
        private readonly IRuntimePlatform mPlatform;
        private readonly IInputController mInputController;
        private readonly ILogicRoot mLogicRoot;
        private readonly IInputMapping mInputMapping;

        private readonly ICombatUserInterfaceFactory mCombatUiFactory;
        private readonly IDynamicWindowLookup mDynamicWindowLookup;
        private readonly IDynamicContentLookup mDynamicContentLookup;
        private readonly IStaticData mStaticData;
        /// <summary>
        /// Bundles the update dispatcher, the UI section of the configuration, an error view on the
        /// logic root and the input history. It is passed on to the combat UI, to dynamic windows
        /// and to several scenes.
        /// </summary>
        private readonly IUIContext mUiContext;

        public IInputController InputController { get { return mInputController; } }
        public IInputMapping InputMapping { get { return mInputMapping; } }
        public Camera NGUICamera { get { return mLogicRoot.Camera; } }
        public ILogicRoot LogicRoot { get { return mLogicRoot; } }
        /// <summary>
        /// Comes from the UI context, so it is the configuration.UI section given to the
        /// constructor.
        /// </summary>
        public IUiConfiguration UiConfiguration { get { return mUiContext.Config; } }

        /// <summary>
        /// Order matters here. The logic root must be read before the UI context and the combat
        /// factory use it. The input controller must exist before the input mapping and the Escape
        /// binding are built from it.
        /// </summary>
        public UserInterfaceElementFactory(
            IRuntimePlatform platform, 
            BaseConfiguration configuration, 
            IUpdateDispatcher updateDispatcher, 
            IDynamicWindowLookup dynamicWindowLookup,
            IDynamicContentLookup dynamicContentLookup,
            IUserInterfaceRootHolder userInterfaceRootHolder,
            IUserInputHistory userInputHistory,
            IStaticData staticData)
        {
            mDynamicContentLookup = dynamicContentLookup;
            mStaticData = staticData;
            mDynamicWindowLookup = dynamicWindowLookup;

            mPlatform = platform;
            mLogicRoot = userInterfaceRootHolder.LogicRoot;

            mUiContext = new UiContext(updateDispatcher, configuration.UI, new ErrorView(mLogicRoot), userInputHistory);

            mInputController = mPlatform.CreateInputController(configuration);
            mInputMapping = mPlatform.CreateInputMapping(mInputController);

            mCombatUiFactory = CreateCombatUserInterfaceFactory();

            // Pressing Escape runs the top entry of the user input history.
            InputController.Keyboard[KeyCode.Escape].OnActivate += userInputHistory.ExecuteTopEntry;
        }

        /// <summary>
        /// Combat UI factory built on the shared logic root; it is called once, from the
        /// constructor.
        /// </summary>
        private ICombatUserInterfaceFactory CreateCombatUserInterfaceFactory()
        {
            return new CombatUserInterfaceFactory(mLogicRoot);
        }

        #region IsUserInterfaceElementFactory implementation
        public IUserInterfaceScene CreateCombatUserInterface(
            IScene scene, 
            ICombatUserInterfaceData data, 
            IReactiveTutorialSystem tutorialSystem,
            Interfaces.UserInterface.IMissionUserInterfaceManager missionUserInterfaceManager)
        {
            // CreatePlayerDisconnectScene is passed as a delegate, so the combat UI can create
            // fresh disconnect scenes whenever it needs them instead of receiving a single
            // instance.
            return mCombatUiFactory.CreateCombatUi(
                scene,
                data,
                tutorialSystem,
                CreatePlayerDisconnectScene,
                missionUserInterfaceManager,
                mUiContext);
        }

        public ISkillCameraController CreateSkillCameraController(IUnityCameraController camera, ICameraControllerModule cameraInputModule, IRuntimeGrid grid)
        {
            return mPlatform.CreateSkillCameraController(camera, cameraInputModule, grid);
        }

        public IUserInterfaceScene CreateCombatTutorialWindow(ITutorialDialogViewModel tutorial)
        {
            return mCombatUiFactory.CreateTutorialWindow(tutorial);
        }

        public IUserInterfaceScene CreateShellActivationInterface(IShellContentViewModel shell, IUpdateDispatcher updateDispatcher, Action<IDisposable> onClose)
        {
            // The shell window time comes from UiConfiguration.ShellWindowTime, so the caller only
            // supplies the view model, the dispatcher and the close callback.
            return mCombatUiFactory.CreateShellActivationInterface(shell, updateDispatcher, onClose, UiConfiguration.ShellWindowTime);
        }

        public IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, ulong contentId, ITriggerableElement triggerableElement)
        {
            // Resolves the content object by its id, then defers to the overload that takes the
            // content directly.
            var content = mDynamicContentLookup.Get(contentId);
            return CreateDynamicWindow(windowId, content, triggerableElement);
        }

        public IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, object content, ITriggerableElement triggerableElement)
        {
            // The window is obtained from the lookup by id and bound to the logic root. It is then
            // filled with the trigger, the content and the UI context before the caller gets it.
            IDynamicWindowScene newDynamicWindow = mDynamicWindowLookup.Get(windowId, mLogicRoot);
            newDynamicWindow.SetData(triggerableElement, content, mUiContext);
            // The promise is set with the window before it is returned, so no asynchronous work
            // happens here even though the signature allows it.
            return new Promise<IDynamicWindowScene>().Set(newDynamicWindow);
        }

        public IUserInterfaceElement CreateIpInputGui(BaseConfiguration baseConfiguration, Action<string> onFinished)
        {
            IpInputGuiLogic ipInputRoot = new IpInputGuiLogic(baseConfiguration, onFinished);
            // The panel is attached to a new center anchor with zero offset; the returned logic
            // object is the caller's handle to it.
            mLogicRoot.AttachPanelToAnchor(ipInputRoot, mLogicRoot.CreateAnchor(UIAnchor.Side.Center, Vector2.zero));
            return ipInputRoot;
        }

        public ICellDragController GetCellDragController(IUnityCameraController cameraController, ICameraControllerModule borderScrollingModule, IRuntimeGrid runtimeGrid)
        {
            // Drag handling is platform specific. The factory adds its own input mapping and logic
            // root to the caller's camera, scrolling module and grid.
            return mPlatform.CreateCellDragController(mInputMapping, cameraController, borderScrollingModule, runtimeGrid, mLogicRoot);
        }

        public IMousePositionTracker GetMousePositionTracker(IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper)
        {
            // Uses the shared input mapping together with the caller's camera and coordinate
            // mapper.
            return mPlatform.CreateMousePositionTracker(mInputMapping, cameraController, gridCoordinateMapper);
        }

        public Interfaces.UserInterface.IConsoleInputMapping CreateConsoleInputMapping()
        {
            // Built from the raw input controller rather than from the input mapping.
            return mPlatform.CreateConsoleInputMapping(mInputController, mLogicRoot);
        }

        public ILoadingScene CreateDefaultLoadingScene()
        {
            // Each scene method below returns a new instance on every call; the combat loading
            // scene also receives the static data.
            return new LoadingSceneLogic(mLogicRoot, mUiContext);
        }

        public ILoadingCombatScene CreateCombatLoadingScene()
        {
            return new LoadingCombatSceneLogic(mLogicRoot, mUiContext, mStaticData);
        }

        public IRotationJoinScene CreateRotationJoinScene()
        {
            // The rotation and disconnect scenes take only the logic root, without the UI context.
            return new RotationJoinSceneLogic(mLogicRoot);
        }

        public IRotationLeaveScene CreateRotationLeaveScene()
        {
            return new RotationLeaveSceneLogic(mLogicRoot);
        }

        public IPlayerDisconnectScene CreatePlayerDisconnectScene()
        {
            return new PlayerDisconnectSceneLogic(mLogicRoot);
        }

        public IPlayerStatusMessageScene CreateNotificationScene(INotificationCenterViewModel viewModel)
        {
            return new PlayerStatusMessageSceneLogic(mLogicRoot, viewModel, mUiContext);
        }

        public IReadyScene CreateReadyScreen()
        {
            return new ReadySceneLogic(mLogicRoot, mUiContext);
        }
        #endregion
    }
}
