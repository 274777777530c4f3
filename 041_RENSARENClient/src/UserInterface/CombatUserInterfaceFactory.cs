using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.UserInterface.CombatTutorialScene;
using RENSAREN.Client.UserInterface.CombatUI;
using RENSAREN.Client.UserInterface.ShellActivationScene;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compability.Interfaces.Timing;
using Dalvevio.Shop.Shared;
using RENSAREN.Client.Interfaces.Tutorial;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Factory to create user interfaces in a  module-architecture.
    /// </summary>
    public class CombatUserInterfaceFactory : ICombatUserInterfaceFactory
    {
        /// <summary>
        /// Logic root to which instance are attached.
        /// </summary>
        private readonly ILogicRoot mLogicRoot;

        /// <summary>
        /// Initializes a new instance of the <see cref="CombatUserInterfaceFactory"/> class.
        /// </summary>
        /// <param name="logicRoot">The logic root.</param>
        public CombatUserInterfaceFactory(ILogicRoot logicRoot)
        {
            // Every scene this factory creates is attached to this one logic root, so it must be
            // valid for the factory's whole lifetime.
            mLogicRoot = logicRoot;
        }

        /// <summary>
        /// Creates the combat ui.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="data">The data.</param>
        /// <param name="tutorialSystem">The tutorial system.</param>
        /// <param name="createPlayerDisconnectScene">The create player disconnect scene.</param>
        /// <param name="missionUserInterfaceManager">The mission user interface manager.</param>
        /// <param name="uiContext">The ui context.</param>
        /// <returns></returns>
        public IUserInterfaceScene CreateCombatUi(IScene scene, ICombatUserInterfaceData data, IReactiveTutorialSystem tutorialSystem, Func<IPlayerDisconnectScene> createPlayerDisconnectScene, Interfaces.UserInterface.IMissionUserInterfaceManager missionUserInterfaceManager, IUIContext uiContext)
        {
            // View models are built before the logic object so the combat UI receives a finished
            // mission view model in its constructor.
            var result = new CombatUILogic(
                mLogicRoot,
                data,
                CreateViewModels(data, scene, tutorialSystem, createPlayerDisconnectScene),
                missionUserInterfaceManager, 
                uiContext);
            // The combat UI starts hidden; callers must show it explicitly, otherwise it stays
            // invisible after creation.
            result.Hide(); // Hide by default!
            return result;
        }

        /// <summary>
        /// Creates the tutorial window.
        /// </summary>
        /// <param name="tutorial">The tutorial.</param>
        /// <returns></returns>
        public IUserInterfaceScene CreateTutorialWindow(ITutorialDialogViewModel tutorial)
        {
            // No hiding here, unlike the combat UI, so the tutorial window keeps whatever
            // visibility the scene logic starts with.
            return new CombatTutorialSceneLogic(mLogicRoot, tutorial);
        }

        /// <summary>
        /// Creates the shell activation interface.
        /// </summary>
        /// <param name="shell">The shell.</param>
        /// <param name="updateDispatcher">The update dispatcher.</param>
        /// <param name="onClose">The on close.</param>
        /// <param name="timeToShow">The time to show.</param>
        /// <returns></returns>
        public IUserInterfaceScene CreateShellActivationInterface(IShellContentViewModel shell, IUpdateDispatcher updateDispatcher, Action<IDisposable> onClose, float timeToShow)
        {
            // The timeToShow value and onClose callback are passed straight through; this factory
            // neither checks the time nor calls onClose itself.
            return new ShellActivationSceneLogic(mLogicRoot, shell, updateDispatcher, onClose, timeToShow);
        }

        /// <summary>
        /// Creates all view models for the combat ui.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="scene">The scene.</param>
        /// <returns></returns>
        private IMissionViewModel CreateViewModels(ICombatUserInterfaceData data, IScene scene, IReactiveTutorialSystem tutorialSystem, Func<IPlayerDisconnectScene> createPlayerDisconnectScene)
        {
            // The mission view model is built from the scene and data on each call, so every
            // combat UI gets its own instance.
            return new MissionViewModel(scene, data,tutorialSystem, createPlayerDisconnectScene);
        }
    }
}
