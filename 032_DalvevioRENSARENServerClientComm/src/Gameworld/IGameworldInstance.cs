/*
 * Central access point for one running gameworld. It exposes the systems that make up the game
 * logic, such as actions, activities, locomotion, cover, detection, health, skills, triggers and
 * status effects, together with level information, the campaign and environment entities, and loot
 * timing state. Several interfaces in this namespace, including the activity dry runner, cooldown
 * system, agent entity queue and mission outcome tracker, are reached through it. Beyond the fixed
 * properties, systems can be registered and fetched generically through Add and Get, and
 * presentation systems and event interests can be attached. A few members are settable, so they
 * can be assigned or replaced after construction.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased.SpawnGroup;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Disposable, so its owner must release it through Dispose; it also acts as a provider of
    /// visualization item factories.
    /// </summary>
    public interface IGameworldInstance : IDisposable, IVisualizationItemFactoryProvider
    {
        IActionSystem ActionSystem { get; }

        IActivitySystem ActivitySystem { get; }

        /// <summary>
        /// Has a setter, so the locomotion system can be assigned or swapped after the instance
        /// exists.
        /// </summary>
        ILocomotionSystem LocomotionSystem { get; set; }

        ICompositeGameworldPresentationSystem GameworldPresentationSystem { get; }

        MetaSystemsContext MetaSystemsContext { get; }

        IConcealmentSystem ConcealmentSystem { get; }

        IDetectionSystem DetectionSystem { get; }

        /// <summary>
        /// Checks whether an activity could be used in a given situation, including its costs and
        /// conditions, without running it.
        /// </summary>
        IActivitySystemDryRunner ActivityDryRunner { get; }

        ITriggerSystem TriggerSystem { get; }

        ISimulation Simulation { get; }

        ICoverSystem CoverSystem { get; }

        IStatusEffectSystem StatusEffectSystem { get; }

        IRuntimeGrid RuntimeGrid { get; }

        IReachableRangesCalculator ReachableRangesCalculator { get; }

        IPathFinder PathFinder { get; }

        /// <summary>
        /// Cooldown tracker for characters and skills; it is also a turn-phase listener.
        /// </summary>
        ICooldownSystem CooldownSystem { get; }

        IAreaCalculator AreaCalculator { get; }

        IActivePlayers ActivePlayers { get; }

        /// <summary>
        /// Takes victory evaluation results and reports whether the mission has ended and who won.
        /// </summary>
        IMissionOutcomeTrackingSystem MissionOutcomeTrackingSystem { get; }

        IEntityFactory EntityFactory { get; }

        IEntityService EntityService { get; }

        IVisualizationPublisher VisualizationPublisher { get; }

        ISpawnGroupTracker SpawnGroupTracker { get; }

        ITileTriggerController TileTriggerController { get; }

        IAreaOfInterestController AreaOfInterestController { get; }

        /// <summary>
        /// Holds player and rebel agent entities for this gameworld.
        /// </summary>
        IAgentEntityQueue AgentEntityQueue { get; }

        IStaticData StaticData { get; }

        LevelInformations LevelInformations { get; }

        ISkillSystem SkillSystem { get; }

        INoiseSystem NoiseSystem { get; }

        IReactionSystem ReactionSystem { get; }

        StateChangeSystem StateChangeSystem { get; }

        /// <summary>
        /// Settable, so the field of view calculator can be assigned or replaced after
        /// construction.
        /// </summary>
        IFieldOfViewCalculator FovCalculator { get; set; }

        ILineOfSightEvaluator LineOfSightEvaluator { get; }

        ICoverEvaluator CoverEvaluator { get; }

        IHealthSystem HealthSystem { get; }

        IAfflictionSystem AfflictionSystem { get; }

        ITileOccupationSystem TileOccupationSystem { get; }

        /// <summary>
        /// Settable, so debug visualizations can be assigned or replaced after construction.
        /// </summary>
        IDebugVisualization DebugVisualizations { get; set; }

        ISkillExecutionSystem SkillExecutionSystem { get; }

        IAreaOfEffectSystem AreaOfEffectSystem { get; }

        ILightAreaSystem LightAreaSystem { get; }

        /// <summary>
        /// Settable, so the visualization item factory can be assigned or replaced after
        /// construction.
        /// </summary>
        IVisualizationItemFactory VisualizationItemFactory { get; set; }

		GameLogic.Systems.FieldOfView.IFieldOfViewSystem FieldOfView { get; }

        Inventory.IInventoryChangeSystem InventoryChangeSystem { get; }

        Entities.Entity CampaignEntity { get; }

        Entities.Entity EnvironmentEntity { get; }

        /// <summary>
        /// Observable flags, so data-bound listeners can react when they change: whether the
        /// current level came from a savegame, and whether it was restarted.
        /// </summary>
        Dalvevio.Unity.NGUI.DataBinding.IObservableVariable<bool> CurrentLevelLoadedFromSavegame { get; }

        Dalvevio.Unity.NGUI.DataBinding.IObservableVariable<bool> CurrentLevelWasRestarted { get; }

        /// <summary>
        /// Turn-phase listener used for autosaving; its setter lets it be replaced.
        /// </summary>
        ITurnPhaseListener AutoSaveListener { get; set; }

        /// <summary>
        /// Read-write flag recording whether the save for a level restart has been done.
        /// </summary>
        bool RestartLevelSaveDone { get; set; }

        /// <summary>
        /// Indicates wether LOOT is actually happening.
        /// </summary>
        bool IsLooting { get; set; }

        /// <summary>
        /// The timestamp in millisecond of when the first loot interaction occured.
        /// </summary>
        long LootStart { get; set; }

        /// <summary>
        /// The timestamp in millisecond of when the loot interactions ended.
        /// </summary>
        long LootEnd { get; set; }

        /// <summary>
        /// Defines the amount of time the LOOT screen may remain open.
        /// </summary>
        float LootWindowClosingTime { get; set; }
        /// <summary>
        /// Counterpart to LootWindowClosingTime; both are floats, unlike the long millisecond
        /// timestamps LootStart and LootEnd.
        /// </summary>
        float LootWindowOpenTime { get; set; }

        /// <summary>
        /// Registers a gameworld presentation system with this instance.
        /// </summary>
        void AddGameworldFeedbackSystem( IGameworldPresentationSystem gameworldPresentationSystem );

        /// <summary>
        /// Registers an event-system interest, the same base type that IStatusEffectSystem extends.
        /// </summary>
        void AddEventInterest( IEventSystemInterest interest );

        /// <summary>
        /// Generic entry points for systems implementing IGameworldSystem, next to the fixed
        /// properties above; Get takes the same type parameter used with Add.
        /// </summary>
        void Add<T>( T system ) where T:IGameworldSystem;

        T Get<T>() where T : IGameworldSystem;
    }
}
