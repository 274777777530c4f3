/*
 * Gathers the gameworld systems behind one object. Most are settable properties wired in from
 * outside, and more IGameworldSystem instances are kept in a lookup keyed by type. CampaignEntity,
 * AgentEntityQueue, AddEventInterest and AddGameworldFeedbackSystem all go through
 * MetaSystemsContext, EntityFactory or GameworldPresentationSystem, so those must be set before
 * the members that use them are called. Dispose publishes teardown events while the entity stage
 * is popped, then unregisters the tracked event interests, disposes the lookup, stops dialogue and
 * drops most references. After Dispose, any member that goes through MetaSystemsContext fails,
 * Dispose itself included.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Overwatch;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.Unity.NGUI.DataBinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;

    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

    public class GameworldInstance : IGameworldInstance, IDisposable, IVisualizationItemFactoryProvider
    {
        /// <summary>
        /// Wired from outside like the others and cleared in Dispose.
        /// </summary>
        public IOverwatchSystem OverwatchSystem { get; set; }

        /// <summary>
        /// Only interests added through AddEventInterest are recorded here, and only these are
        /// unregistered in Dispose.
        /// </summary>
        private readonly List<IEventSystemInterest> mEventInterests = new List<IEventSystemInterest>();
        /// <summary>
        /// Holds the systems added through Add&lt;T&gt;; the whole lookup is disposed in Dispose.
        /// </summary>
        private readonly GameworldSystemsLookup mSystems = new GameworldSystemsLookup();

        public GameworldInstance()
        {
            // Stays null until assigned from outside.
            VisualizationItemFactory = null;
            CurrentLevelLoadedFromSavegame = new ObservableBool();
            // CurrentLevelWasRestarted has only a getter, so this constructor is the only place
            // its object is assigned; its value changes only through the observable itself.
            CurrentLevelWasRestarted = new ObservableBool();
        }

        #region Properties
        /// <summary>
        /// Read from MetaSystemsContext on every access, so it throws NullReferenceException before
        /// MetaSystemsContext is set and after Dispose.
        /// </summary>
        public Entity CampaignEntity { get { return MetaSystemsContext.CampaignEntity; } }
        public Entity EnvironmentEntity { get; set; }
        public IObservableVariable<bool> CurrentLevelLoadedFromSavegame { get; set; }
        public IObservableVariable<bool> CurrentLevelWasRestarted { get; }
        public ITurnPhaseListener AutoSaveListener { get; set; }
        public bool RestartLevelSaveDone { get; set; }
        public bool IsLooting { get; set; }
        public float LootWindowClosingTime { get; set; }
        public float LootWindowOpenTime { get; set; }
        public IActionSystem ActionSystem { get; set; }
        public IActivitySystem ActivitySystem { get; set; }
        public ILocomotionSystem LocomotionSystem { get; set; }
        public ICompositeGameworldPresentationSystem GameworldPresentationSystem { get; set; }

        public MetaSystemsContext MetaSystemsContext { get; set; }
        public IConcealmentSystem ConcealmentSystem { get; set; }
        public IDetectionSystem DetectionSystem { get; set; }
        public ICoverSystem CoverSystem { get; set; }
        public IActivitySystemDryRunner ActivityDryRunner { get; set; }
        public ITriggerSystem TriggerSystem { get; set; }
        public IVisualizationItemFactory VisualizationItemFactory { get; set; }
        public ISimulation Simulation { get; set; }
        public IStatusEffectSystem StatusEffectSystem { get; set; }
        public IRuntimeGrid RuntimeGrid { get; set; }
        public IReachableRangesCalculator ReachableRangesCalculator { get; set; }
        public IPathFinder PathFinder { get; set; }
        public ICooldownSystem CooldownSystem { get; set; }
        public IAreaCalculator AreaCalculator { get; set; }
        public IActivePlayers ActivePlayers { get; set; }

        public IMissionOutcomeTrackingSystem MissionOutcomeTrackingSystem { get; set; }

        public IEntityFactory EntityFactory { get; set; }

        public IEntityService EntityService { get; set; }

        public IVisualizationPublisher VisualizationPublisher { get; set; }
        public ISpawnGroupTracker SpawnGroupTracker { get; set; }
        public ITileTriggerController TileTriggerController { get; set; }
        public IAreaOfInterestController AreaOfInterestController { get; set; }
        /// <summary>
        /// Read from EntityFactory on every access, so it fails while EntityFactory is null, which
        /// includes the time after Dispose.
        /// </summary>
        public IAgentEntityQueue AgentEntityQueue { get { return EntityFactory.AgentEntityQueue; } }
        public IStaticData StaticData { get; set; }
        public LevelInformations LevelInformations { get; set; }
        public ISkillSystem SkillSystem { get; set; }
        public INoiseSystem NoiseSystem { get; set; }
        public IReactionSystem ReactionSystem { get; set; }
        public StateChangeSystem StateChangeSystem { get; set; }
        public IFieldOfViewCalculator FovCalculator { get; set; }
        public ILineOfSightEvaluator LineOfSightEvaluator { get; set; }
        public ICoverEvaluator CoverEvaluator { get; set; }
        public IHealthSystem HealthSystem { get; set; }
        public IAfflictionSystem AfflictionSystem { get; set; }
        public ITileOccupationSystem TileOccupationSystem { get; set; }
        public IDebugVisualization DebugVisualizations { get; set; }
        public ISkillExecutionSystem SkillExecutionSystem { get; set; }
        public IAreaOfEffectSystem AreaOfEffectSystem { get; set; }
        public ILightAreaSystem LightAreaSystem { get; set; }
        public IFieldOfViewSystem FieldOfView { get; set; }
        public IInventoryChangeSystem InventoryChangeSystem { get; set; }
        public long LootStart { get; set; }
        public long LootEnd { get; set; }

        #endregion

        #region Methods

        
        /// <summary>
        /// Registers with the event system first, then records the interest so that Dispose can
        /// unregister it. MetaSystemsContext must already be set.
        /// </summary>
        public void AddEventInterest(IEventSystemInterest interest)
        {
            MetaSystemsContext.EventSystem.Register(interest);
            mEventInterests.Add(interest);
        }
        /// <summary>
        /// Add and Get pass straight through to the lookup, which Dispose disposes along with the
        /// systems it holds.
        /// </summary>
        public void Add<T>(T system) where T : IGameworldSystem
        {
            mSystems.Add<T>(system);
        }

        public T Get<T>() where T : IGameworldSystem
        {
            return mSystems.Get<T>();
        }

        /// <summary>
        /// Adds to the composite presentation system, which must be assigned before this call.
        /// </summary>
        public void AddGameworldFeedbackSystem(IGameworldPresentationSystem gameworldPresentationSystem)
        {
            GameworldPresentationSystem.Add(gameworldPresentationSystem);
        }
        #endregion

        #region Implementation of IDisposable
        public void Dispose()
        {
            // Both scopes are opened before the events are published and closed before
            // unregistering starts, so the interests are still registered while the publishers are
            // disposed.
            using (new VisualizationUnitPublisher(this))
            using (var eventPublisher = new EventPublisher(MetaSystemsContext.EventSystem))
            {
                // The pre-dispose event goes out before the entity stage is popped, so its
                // listeners still see the stage. The disposed event goes out after the pop.
                eventPublisher.PublishEvent(new PreGameworldInstanceDisposedEvent());
                MetaSystemsContext.EntitySystem.PopStage();

                eventPublisher.PublishEvent(new GameworldInstanceDisposedEvent());
            }

            foreach (var eventInterest in mEventInterests)
            {
                MetaSystemsContext.EventSystem.Unregister(eventInterest);
            }
            // Disposal of the systems and stopping of conversations happen while
            // MetaSystemsContext is still set. The nulling below must stay after them.
            mSystems.Dispose();
            MetaSystemsContext.DialogueSystem.StopActiveConversations();
            mEventInterests.Clear();
            // Only the properties listed here are cleared. Others, such as Simulation,
            // HealthSystem, ActivitySystem and VisualizationPublisher, keep their references.
            ActionSystem = null;
            PathFinder = null;
            ReachableRangesCalculator = null;
            MetaSystemsContext = null;
            CooldownSystem = null;
            RuntimeGrid = null;
            GameworldPresentationSystem = null;
            CoverSystem = null;
            AreaCalculator = null;
            MissionOutcomeTrackingSystem = null;
            TileTriggerController = null;
            StaticData = null;
            EntityFactory = null;
            LevelInformations = null;
            FovCalculator = null;
            LineOfSightEvaluator = null;
            CoverEvaluator = null;
            MetaSystemsContext = null;
            ReactionSystem = null;
            ConcealmentSystem = null;
            DetectionSystem = null;
            OverwatchSystem = null;
            NoiseSystem = null;
            LocomotionSystem = null;
            TriggerSystem = null;
            StateChangeSystem = null;
            EntityFactory = null;
            StatusEffectSystem = null;
            SkillSystem = null;
            AfflictionSystem = null;
            FieldOfView = null;
            InventoryChangeSystem = null;
            LightAreaSystem = null;
        }
        #endregion
    }
}
