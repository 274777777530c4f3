/*
 * Groups the mission and general UI contracts: lockable disposable elements, a manager that
 * creates and disposes the combat UI and builds the end screen manager, the data bundle the combat
 * UI is built from, grid input trackers, floating text, error dialogs, an input history whose top
 * entry can be executed, and the UI context that ties configuration, update dispatch, error view,
 * history and payment config together.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface.CombatUI;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using IDisposable = System.IDisposable;

namespace RENSAREN.Client.Interfaces.UserInterface
{
    /// <summary>
    /// The base for UI elements, which are disposable and offer Lock and Restore.
    /// </summary>
    public interface IUserInterfaceElement : IDisposable
    {
        void Lock();
        void Restore();
    }

    /// <summary>
    /// Manages the combat UI over its life: created from a scene and data, exposed or replaced
    /// through the property, and torn down by DisposeCombatUserInterface.
    /// </summary>
    public interface IMissionUserInterfaceManager : IDisposable
    {
        void CreateCombatUserInterface(IScene scene, ICombatUserInterfaceData data);
        /// <summary>
        /// matchesPlayer maps a player id to a yes-or-no answer, and triggerIdForDebriefing is
        /// nullable, so callers can pass no trigger at all.
        /// </summary>
        IMissionEndScreenManager CreateMissionEndScreenManager(ILogicRoot logicRoot, Func<ulong, bool> matchesPlayer, MatchStatisticsManager matchStatisticsProvider, IMetaGameplayCommunicationAdapter metaGameplayCommunication, IStaticData staticData, IClientPlayerInfoCollection playerInfos, MatchType matchType, IMetaGameplayInstance metaGameplayInstance, ulong? triggerIdForDebriefing, IMissionEndTransitionController missionEndTransitionController, IServiceFactory serviceFactory);
        void DisposeCombatUserInterface();
        ICombatUI CombatUserInterface { get; set; }
    }

    /// <summary>
    /// Everything the combat UI is built from: turn length in seconds, camera, player infos, chat
    /// and its pending channel, match type, tutorial, connection and reconnect dispatchers, update
    /// dispatcher, UI config, static data and level name.
    /// </summary>
    public interface ICombatUserInterfaceData
    {
        float TurnTimeInSeconds { get; }
        ICameraController MainCamera { get; }
        IClientPlayerInfoCollection PlayerInfos { get; }
        IChatViewModel ChatViewModel { get; }
        IPromise<IChatChannelViewModel> ChannelPromise { get; }
        MatchType MatchType { get; }
        IReactiveTutorialSystem ReactiveTutorialSystem { get; }
        IClientConnectionStateDispatcher ClientConnectionStateDispatcher { get; }
        IMissionReconnectDispatcher ReconnectDispatcher { get; }
        IUpdateDispatcher UpdateDispatcher { get; }
        IUiConfiguration UiConfig { get; }
        IStaticData StaticData { get; }
        string LevelName { get; }
    }

    /// <summary>
    /// Reports drag moves as grid cell and ground plane events plus a drag end event; Enabled is
    /// write-only, and UpdateCellPosition sets the cell from outside.
    /// </summary>
    public interface ICellDragController : IDisposable
    {
        event EventHandler<GridCellEventArgs> OnCellPositionChanged;
        event EventHandler<GroundPlaneEventArgs> OnPlanePositionChanged;
        event EventHandler<EventArgs> OnDragEnd;
        bool Enabled { set; }
        void UpdateCellPosition(IntVector2D position);
    }

    /// <summary>
    /// Tracks the pointer on the grid: its current cell, whether it hovers over the grid, and an
    /// event when the cell changes.
    /// </summary>
    public interface IMousePositionTracker : IDisposable
    {
        IntVector2D GridPosition { get; }
        bool HoveringOverGrid { get; }
        event EventHandler OnGridPositionChanged;
    }

    /// <summary>
    /// Registers visual entities and unregisters them by integer id.
    /// </summary>
    public interface IAgentUserInterfaceManager : IUserInterfaceElement
    {
        void Register(IVisualEntity entity);
        void Unregister(int id);
    }

    public interface IFloatingTextSpawner
    {
        void Spawn(FloatingTextData data, int floatingTextSelector);
    }

    /// <summary>
    /// Error dialogs in overloads that add title and button text; some also close the application,
    /// others call back when OK is clicked. CurrentlyShown is observable, and the UI context has a
    /// setter.
    /// </summary>
    public interface IErrorView
    {
        void ShowErrorMessageAndCloseApplication(string message, string title, string button);
        void ShowErrorMessage(string message, System.Action onOkButtonClicked);
        Dalvevio.Unity.NGUI.DataBinding.IObservableValue<bool> CurrentlyShown { get; }
        IUIContext UiContext { get; set; }
        void ShowErrorMessage(string message, System.Action onOkButtonClicked, string title);
        void ShowErrorMessage(string message, System.Action onOkButtonClicked, string title, string button);
        void ShowErrorMessageAndCloseApplication(string message, string title);
        void ShowErrorMessageAndCloseApplication(string message);
    }
    
    /// <summary>
    /// Wraps an action with a context string and can be executed or disposed.
    /// </summary>
    public interface IUserHistoryEntry : IDisposable
    {
        void Execute();
        string Context { get; }
    }

    /// <summary>
    /// Entries are made from an action, a predicate telling whether it may run, and a context
    /// string; ExecuteTopEntry acts on the top entry, and Clear empties the history.
    /// </summary>
    public interface IUserInputHistory
    {
        IUserHistoryEntry CreateEntry(System.Action action, System.Func<bool> isActionAllowed, string context);
        void ExecuteTopEntry();
        void Clear();
    }
    
    /// <summary>
    /// Common UI services, also handed to dynamic window scenes and the error view: configuration,
    /// update dispatcher, error view, input history and payment model configuration.
    /// </summary>
    public interface IUIContext
    {
        IUiConfiguration Config { get; }
        IUpdateDispatcher UpdateDispatcher { get; }
        IErrorView ErrorView { get; }
        IUserInputHistory UserInputHistory { get; }
        PaymentModelConfig PaymentModelConfig { get; }
    }
}
