/*
 * Declares the root-holder contract and the factory contract that builds the client's
 * user-interface scenes and input helpers. The factory also acts as a dynamic window controller
 * and exposes shared pieces: the logic root, the input mapping, the NGUI camera and the UI
 * configuration. Combat-related creators take the scene, grid or camera controller they work on.
 * The loading, rotation, disconnect and ready scenes are created without arguments, while the
 * notification scene needs a notification center view model.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Input;
using UnityEngine;
using RENSAREN.Client.Interfaces.Configuration;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.Tutorial;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using Dalvevio.Shop.Shared.DataTransferObjects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Client.Interfaces.UserInterface
{

    /// <summary>
    /// Minimal contract for anything that only needs to expose the logic root, which the factory
    /// also exposes.
    /// </summary>
    public interface IUserInterfaceRootHolder
    {
        ILogicRoot LogicRoot { get; }
    }

    public interface IUserInterfaceElementFactory : IDynamicWindowController
    {
        /// <summary>
        /// Creating the combat UI needs the visual scene, the combat data, the reactive tutorial
        /// system and the mission UI manager. It returns the general scene type rather than
        /// ICombatUI.
        /// </summary>
        IUserInterfaceScene CreateCombatUserInterface(Visualization.IScene scene, ICombatUserInterfaceData data, Tutorial.IReactiveTutorialSystem tutorialSystem, IMissionUserInterfaceManager missionUserInterfaceManager);

        ISkillCameraController CreateSkillCameraController(IUnityCameraController camera, ICameraControllerModule cameraInputModule, IRuntimeGrid grid);
        ICellDragController GetCellDragController(IUnityCameraController cameraController, ICameraControllerModule borderScrollingModule, IRuntimeGrid runtimeGrid);
        IMousePositionTracker GetMousePositionTracker(IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper);
        IInputMapping InputMapping { get; }
        Camera NGUICamera { get; }
        IUserInterfaceScene CreateCombatTutorialWindow(ITutorialDialogViewModel tutorial);
        
        /// <summary>
        /// The onClose callback takes an IDisposable argument, unlike the plain Action callbacks
        /// used by the panels.
        /// </summary>
        IUserInterfaceScene CreateShellActivationInterface(IShellContentViewModel shell, IUpdateDispatcher updateDispatcher, System.Action<IDisposable> onClose) ;
        ILogicRoot LogicRoot { get; }

        IUiConfiguration UiConfiguration { get; }

        LoadingScene.ILoadingScene CreateDefaultLoadingScene();
        LoadingCombatScene.ILoadingCombatScene CreateCombatLoadingScene();

        RotationJoinScene.IRotationJoinScene CreateRotationJoinScene();
        RotationLeaveScene.IRotationLeaveScene CreateRotationLeaveScene();

        PlayerDisconnectScene.IPlayerDisconnectScene CreatePlayerDisconnectScene();

        PlayerStatusMessageScene.IPlayerStatusMessageScene CreateNotificationScene(INotificationCenterViewModel viewModel);
        ReadyScene.IReadyScene CreateReadyScreen();

        /// <summary>
        /// Returns a console input mapping that is separate from the InputMapping property.
        /// </summary>
        IConsoleInputMapping CreateConsoleInputMapping();
    }
}
