/*
 * Creates the steps that the campaign's visualization plays, one method per kind of gameworld
 * change. Most steps wrap a closure that runs only when the queue reaches it, and
 * LazyVisualizationItem even defers building the step, so visual entities are looked up in the
 * scene's registry at play time rather than at creation. VisualizationQueue chains several steps
 * in order. The Publish methods hand a step straight to the gameworld's visualization publisher
 * instead of returning it. Two pieces of state are shared between calls: skill end items, gathered
 * by AddSkillEndItem and flushed by CreateContinueEndTurn, and area of effect objects, made by
 * ShowAreaOfEffectTile and destroyed when their tiles expire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Audio.Parameters;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Unity.Implementations.Debugging;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.AIDebugging;
using RENSAREN.Client.Visualization.Animation;
using RENSAREN.Client.Visualization.DayNightCycle;
using RENSAREN.Client.Visualization.Debugging;
using RENSAREN.Client.Visualization.Items;
using RENSAREN.Client.Visualization.Noise;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Client.Visualization.Storyboards.MetaGameplay;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using Vector3D = RENSAREN.Core.Compatibility.Math.Vector3D;

namespace RENSAREN.Client.Visualization.Campaign
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    /// <summary>
    /// Builds the visual steps of a campaign mission (battle or world map) for its gameworld: each
    /// step acts on the mission's scene, the visual entities registered for the game entities and
    /// the campaign visualization manager, and plays when the manager's queue reaches it. The
    /// steps that move the game on (continue or end the turn, load a battle, end the mission,
    /// return to the world map) call the gameworld's game state controller.
    /// </summary>
    public class VisualizationItemFactory : IVisualizationItemFactory
    {
        /// <summary>
        /// Given once by the constructor and kept for the factory's life. The registry and the game
        /// state controller are not stored; they are read through the scene and the gameworld on
        /// every use.
        /// </summary>
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IScene mScene;
        private readonly VisualizationManager mVisualizationManager;
        private readonly IBattleAudioManager mAudioManager;
        private readonly IPaperdollManager mPaperdollManager;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IGenericLoadingScreenViewModel mGenericLoadingScreenViewModel;
        /// <summary>
        /// One for the mission, so the movement's and the skills' timelines share their containers.
        /// </summary>
        private readonly ITimelineController mTimelineController;
        /// <summary>
        /// Barks roll their chance here, apart from the gameworld's numbers, so the visuals do not
        /// change the simulation's results.
        /// </summary>
        private readonly IRandomNumberGenerator mVisualRandomGenerator = new XORShiftRandomNumberGenerator();
        /// <summary>
        /// Played before the next continue or end of the turn, that is once the skill that added
        /// them has been shown.
        /// </summary>
        private readonly List<IVisualizationItem> mSkillEndItems = new List<IVisualizationItem>();
        /// <summary>
        /// The objects shown for area of effect tiles, so an expired tile takes its own object away.
        /// </summary>
        private readonly Dictionary<TileEffect, UnityEngine.GameObject> mAreaOfEffectTiles = new Dictionary<TileEffect, UnityEngine.GameObject>();

        public VisualizationItemFactory(IGameworldInstance gameworldInstance, IScene scene, VisualizationManager visualizationManager,
            IBattleAudioManager audioManager, IPaperdollManager paperdollManager, IMultiplayerManager multiplayerManager,
            IUpdateDispatcher updateDispatcher, IGenericLoadingScreenViewModel genericLoadingScreenViewModel)
        {
            mGameworldInstance = gameworldInstance;
            mScene = scene;
            mVisualizationManager = visualizationManager;
            mAudioManager = audioManager;
            mPaperdollManager = paperdollManager;
            mMultiplayerManager = multiplayerManager;
            mUpdateDispatcher = updateDispatcher;
            mGenericLoadingScreenViewModel = genericLoadingScreenViewModel;
            // Built here, never passed in from outside. It gets a new timeline factory but the
            // same scene and audio manager as the rest of the factory.
            mTimelineController = new TimelineController(new TimelineFactory(), scene, audioManager);
        }

        /// <summary>
        /// Always the scene's current registry, since nothing is cached, so a step resolves
        /// entities against whatever the scene holds when it runs.
        /// </summary>
        private IVisualEntityRegistry Registry
        {
            get { return mScene.VisualEntityRegistry; }
        }

        /// <summary>
        /// Reached through the gameworld's meta systems on every use. The steps that end the
        /// mission, load a battle or return to the world map call it.
        /// </summary>
        private IGameStateController GameStateController
        {
            get { return mGameworldInstance.MetaSystemsContext.GameStateController; }
        }

        /// <summary>
        /// A world-map agent gets its world-map view; any other character gets its character with
        /// the visual state the team list and the battle screens read, added at once, before the
        /// queued steps run.
        /// </summary>
        public IVisualizationItem CreateCharacterSpawnItem(CharacterSpawnVisualizationData agentSpawnVisualizationData)
        {
            var entity = agentSpawnVisualizationData.Entity;
            // World-map agents take their own path and get no character visual state. Their view
            // is created and turned into a storyboard only when the step plays, and the cast gives
            // null if the factory returns a different type.
            if (entity.IsWorldMapAgent())
            {
                return new LazyVisualizationItem(() => new WorldMapAgentStoryboardFactory(mScene).CreateStoryboard(
                    mVisualizationManager.VisualEntityFactory.CreateWorldMapAgent(entity) as WorldMapAgentView));
            }

            AddCharacterVisualState(entity);
            // The character enters the scene first, then the spawn's perception updates play, then
            // its extra events. The detection storyboard is built now; the visual character is
            // created only when the step plays.
            return new VisualizationQueue(nameof(CreateCharacterSpawnItem))
                .ThenDo(() => mScene.AddEntity(mVisualizationManager.VisualEntityFactory.CreateCharacterAgent(agentSpawnVisualizationData)))
                .Then(CreateDetectionSystemUpdateItem(agentSpawnVisualizationData.PerceptionUpdates))
                .Then(agentSpawnVisualizationData.AdditionalVisualizationEvents);
        }

        /// <summary>
        /// Only characters, which have health and consciousness states, get the component, and only
        /// once.
        /// </summary>
        private void AddCharacterVisualState(Entity entity)
        {
            // An entity that is not a character leaves here, and so does one that already has the
            // state, so a repeated spawn adds nothing.
            if (!entity.HasHealthAndConsciousnessStates() || entity.HasComponent<CharacterVisualStateComponent>())
                return;

            ConcealmentComponent concealmentComponent;
            // Stealth is true only when the entity has a concealment component and that component
            // is in stealth mode. Without the component it is false.
            var isInStealthMode = entity.TryGetComponent(out concealmentComponent) && concealmentComponent.IsInStealthMode;
            // Only overwatch that is not permanent and is armed counts. An entity with a permanent
            // armed overwatch and a temporary unarmed one gets false.
            var isInOverwatch = entity.GetComponents<OverwatchComponent>().Any(p => p.Permanent == false && p.Armed);
            // The affliction and status effect lists are taken with ToList at this moment, so the
            // component starts from what the entity has at spawn.
            mScene.EntitySystem.AddComponent(entity, new CharacterVisualStateComponent(entity.GetComponent<StatusValueContainer>(),
                entity.GetComponent<GameplayPropertiesComponent>(), entity.GetComponents<AfflictionStateComponent>().ToList(),
                entity.GetComponents<StatusEffectComponent>().ToList(), entity.GetComponent<HealthStateComponent>(),
                entity.GetComponent<ConsciousnessStateComponent>(), isInStealthMode, entity.GetComponent<ThirstStateComponent>(), isInOverwatch));
        }

        public IVisualizationItem CreateGameworldStatusValueUpdate(StatusValueModification modification, Entity activeEntity)
        {
            return new GameworldStatusValueUpdateVisualizationItem(mScene, activeEntity, modification, mGameworldInstance.EnvironmentEntity);
        }

        /// <summary>
        /// VisualEntityOf gives null for a null or unregistered entity, so the timeline step may
        /// get no visual entity for the source, the target or both.
        /// </summary>
        public IVisualizationItem CreateTimelineVisualization(Guid id, Entity source, Entity target, IntVector2D targetPosition, IntVector2D originalTargetPosition, string timelinePrefab, ITimelineCalculationContext context)
        {
            // Built when it plays, once the steps before it have shown the source and the target.
            return new LazyVisualizationItem(() => new ExecuteTimelineVisualizationItem(mTimelineController, id, VisualEntityOf(source), VisualEntityOf(target),
                targetPosition, originalTargetPosition, mScene.MainCamera, timelinePrefab, context), nameof(CreateTimelineVisualization));
        }

        public IVisualizationItem CreateFloatingTextVisualizationItem(Entity entity, string text, string style, bool callbackWaitForFinish = true)
        {
            return new EntityFloatingTextVisualizationItem(mScene, entity, text, style, callbackWaitForFinish);
        }

        /// <summary>
        /// The visual entity takes the new properties, then the visual state components derived
        /// from them.
        /// </summary>
        public IVisualizationItem CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(Entity target)
        {
            // The properties step is a queue item, and the updaters run in a closure after it, so
            // they start only once it has played.
            return new VisualizationQueue(nameof(CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem))
                .Then(new UpdateGameplayPropertiesVisualizationItem(mScene, target))
                .ThenDo(() =>
                {
                    // Every component that implements the updater interface is asked. An entity
                    // without any gets only the first step.
                    foreach (var updater in target.GetComponents<IGameplayPropertiesRelatedValueUpdater>())
                        updater.UpdateGameplayPropertiesRelatedValues();
                });
        }

        public IVisualizationItem CreateVisualGameObjectUpdate(IdentifiableGameObjectChange change)
        {
            return new IdentifiableGameObjectChangeVisualizationItem(mScene, change);
        }

        public IVisualizationItem CreateMissionEndItem(VictoryEvaluationResult victoryEvaluationResult)
        {
            // Only the victorious teams of the evaluation result are used.
            return CreateMissionEndItem(victoryEvaluationResult.VictoriousTeams);
        }

        /// <summary>
        /// The mission counts as won when a team of this client's is among the victorious ones; the
        /// scene, the mission screen and the campaign then take the mission as ended.
        /// </summary>
        public IVisualizationItem CreateMissionEndItem(IEnumerable<int> victoriousTeams)
        {
            // Whether the mission is won is decided when the step plays, against the teams this
            // client controls at that moment.
            return new ActionAsVisualizationItem(() =>
            {
                var hasWon = HasWon(victoriousTeams);
                // The scene is told first, then the mission view model, then the game state
                // controller, all with the same result.
                mScene.OnMissionEnd();
                mScene.MissionViewModel.EndMission(hasWon);
                GameStateController.OnMissionEnd(hasWon);
            });
        }

        private bool HasWon(IEnumerable<int> victoriousTeams)
        {
            // True as soon as one victorious team is controlled here, and false when there are no
            // victorious teams. With victorious {2} and controlled {1, 2} it is true; with
            // victorious {3} it is false.
            return victoriousTeams.Any(team => mScene.ControlledTeams.Contains(team));
        }

        public IVisualizationItem CreateWeaponSwitchVisualizationItem(Entity target, Entity weapon)
        {
            return new EquipWeaponVisualizationItem(Registry, target, weapon);
        }

        public IVisualizationItem UpdateWeaponAnchorsVisualizationItem(Entity target)
        {
            return new UpdateWeaponVisualizationItem(Registry, target);
        }

        public IVisualizationItem CreateActivationDeactivationUpdate(Entity target)
        {
            // IsActivatable is read when the step plays: true activates, false deactivates. Both
            // calls get an empty callback, so nothing waits on them.
            return OnVisualEntity(target, visualEntity =>
            {
                if (target.GetComponent<GameplayPropertiesComponent>().IsActivatable)
                    visualEntity.CharacterController.SetActivated(() => { });
                else
                    visualEntity.CharacterController.SetDeactivated(() => { });
            });
        }

        public IVisualizationItem CreateCameraMoveToPositionVisualizationItem(CameraTargetPosition targetPosition, IScreenBorder border, bool isInterruptable, float earlyExitDistance)
        {
            return new CameraMoveToPositionVisualizationItem(mScene.MainCamera, targetPosition, border, isInterruptable, earlyExitDistance);
        }

        public IVisualizationItem CreateCameraMoveToPositionAndRotationVisualizationItem(CameraTargetPosition targetPosition, Vector3D orientation, IScreenBorder border, bool isInterruptable, float earlyExitDistance)
        {
            return new CameraMoveToPositionAndRotationVisualizationItem(mScene.MainCamera, orientation, targetPosition, border, isInterruptable, earlyExitDistance);
        }

        public IVisualizationItem CreateCameraSkillExecution(Activity skill, Entity source, Entity target, IntVector2D targetPosition)
        {
            return new CameraSkillExecutionVisualizationItem(mGameworldInstance.RuntimeGrid, mScene.MainCamera, skill, source, target, targetPosition);
        }

        public IVisualizationItem CreateCameraMoveToAndFollowTargetVisualizationItem(Entity entity)
        {
            return new CameraMoveToAndFollowTargetVisualizationItem(mScene, mScene.MainCamera, entity);
        }

        public IVisualizationItem CreateCameraMoveToTargetVisualizationItem(Entity entity, IScreenBorder border, bool isInterruptable, float earlyExitDistance)
        {
            return new CameraMoveToTargetVisualizationItem(mScene.MainCamera, Registry, entity, border, isInterruptable, earlyExitDistance);
        }

        public IVisualizationItem CreateCameraFitPositionsIntoFrustumVisualizationItem(Vector3D sourcePosition, Vector3D targetPosition, IScreenBorder border, CameraMovementType movementType)
        {
            // Both positions are converted to engine vectors now, when the step is created.
            return new CameraFitPositionsIntoFrustumVisualizationItem(mScene.MainCamera, sourcePosition.ToVector3(), targetPosition.ToVector3(), border, movementType);
        }

        /// <summary>
        /// A delay meant only for this client's entities does not hold the queue for an entity of
        /// another player.
        /// </summary>
        public IVisualizationItem CreateDelayVisualizationItem(float delayInSeconds, bool onlyAffectsOwnedEntities = false, Entity entity = null)
        {
            // The owner matters only when the flag is set. For an entity another player controls,
            // the step is empty and finishes at once. Without the flag the entity is not read at
            // all.
            if (onlyAffectsOwnedEntities && !mScene.Selection.IsControlledByMyPlayer(entity))
                return new ActionAsVisualizationItem(() => { });

            // The seconds are counted through the update dispatcher.
            return new DelayVisualizationItem(mUpdateDispatcher, delayInSeconds);
        }

        /// <summary>
        /// The character walks the path through its movement controls; a path it has none for
        /// plays cell by cell: each cell's own steps, which put the visual entity there, then what
        /// the move changed in sight.
        /// </summary>
        public IVisualizationItem CreateMovementVisualizationItem(AgentMovementVisualizationEvent agentMovementVisualizationEvent)
        {
            // A new storyboard factory is made for each movement. It gets the shared timeline
            // controller, the grid's obstacle thresholds and the current visualization flags.
            var movement = new MoveCharacterStoryboardFactory(mScene, mGameworldInstance, mTimelineController, mGameworldInstance.RuntimeGrid.ObstacleThresholds,
                mVisualizationManager.VisualizationFlags).CreateMovementVisualization(agentMovementVisualizationEvent);
            // A non-null result is the whole movement; the cell-by-cell queue below is only the
            // fallback.
            if (movement != null)
            {
                return movement;
            }

            var queue = new VisualizationQueue(nameof(CreateMovementVisualizationItem));
            // Entries are taken in path order, each adding its own visualizations and then its
            // perception result. An empty path gives an empty queue.
            foreach (var entry in agentMovementVisualizationEvent.EvaluatedPath.Entries)
            {
                queue.Then(entry.Visualizations.Select(visualization => visualization.Visualization))
                    .Then(CreateDetectionSystemUpdateItem(entry.PerceptionResult));
            }

            return queue;
        }

        /// <summary>
        /// Asks at play time, so it waits on the movements running then.
        /// </summary>
        public IVisualizationItem CreateWaitForMovementEndVisualizationItem()
        {
            // SubscribeWaitforCallbackItem is called only when the step plays, not when it is
            // created.
            return new LazyVisualizationItem(() => mScene.VisualizationObserver.SubscribeWaitforCallbackItem(), nameof(CreateWaitForMovementEndVisualizationItem));
        }

        /// <summary>
        /// The object stands on the cell, at the cell's height, under the given guid.
        /// </summary>
        public IVisualizationItem CreateVisualGameObjectVisualizationItem(string guid, string prefabPath, IntVector2D position)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // Every call loads the prefab and instantiates a fresh copy of it.
                var gameObject = UnityEngine.Object.Instantiate(new LocalResourceLoader().LoadResource<UnityEngine.GameObject>(prefabPath));
                gameObject.transform.position = CellToWorldPosition(mGameworldInstance.RuntimeGrid, position);
                // Registered under the guid, so DestroyVisualGameObjectVisualizationItem can find
                // the object by the same guid later.
                mScene.IdentifiableGameObjectRegistry.Add(guid, new Dalvevio.Core.Unity.GameObject(gameObject));
            });
        }

        /// <summary>
        /// Static, so it needs nothing but the grid. The object placement, the area of effect tiles
        /// and the floating text at a cell all use it.
        /// </summary>
        internal static UnityEngine.Vector3 CellToWorldPosition(IRuntimeGrid grid, IntVector2D position)
        {
            // Map x becomes world x and map y becomes world z, while the height comes from the
            // cell. If the map position gives (3, 7) and the cell's height is 1.5, the result is
            // (3, 1.5, 7).
            var worldPosition = grid.MapToWorldCoordinates(position);
            return new UnityEngine.Vector3(worldPosition.X, grid[position].Height, worldPosition.Y);
        }

        public IVisualizationItem DestroyVisualGameObjectVisualizationItem(string guid)
        {
            // Removal goes through the same registry and guid that the object was added with.
            return new ActionAsVisualizationItem(() => mScene.IdentifiableGameObjectRegistry.Destroy(guid));
        }

        public IVisualizationItem CreateFinallyHideCharacterVisualizationItem(Entity entity)
        {
            return new FinallyHideCharacterVisualizationItem(mScene, entity);
        }

        public IVisualizationItem CreateSimpleDeathAnimationVisualizationItem(Entity actor)
        {
            // Only starts the death animation; hiding the character is the separate finally-hide
            // step.
            return OnVisualEntity(actor, visualEntity => visualEntity.CharacterController.StartDieAnimation());
        }

        public IVisualizationItem CreateIdentifiableComponentFunctionCall(string target, bool ignoreTarget, IIdentifiableComponentFunctionCall functionCall)
        {
            return new IdentifiableComponentFunctionCallVisualizationItem(mScene, target, ignoreTarget, functionCall);
        }

        public IVisualizationItem CreateDetectionSystemUpdateItem(PerceptionResult perceptionResult)
        {
            // A new storyboard factory each call, and the storyboard is built now from the
            // perception result.
            return new DetectionUpdateStoryBoardFactory(mScene).CreateStoryboard(perceptionResult);
        }

        public IVisualizationItem CreateStartRestingVisualizationItem()
        {
            // Meant for the world map only: the cast throws while the mission view model is of any
            // other kind. The same holds for the end of resting below.
            return new ActionAsVisualizationItem(() => ((IWorldMapViewModel)mScene.MissionViewModel).OnStartResting());
        }

        public IVisualizationItem CreateEndRestingVisualizationItem()
        {
            return new ActionAsVisualizationItem(() => ((IWorldMapViewModel)mScene.MissionViewModel).OnEndResting());
        }

        /// <summary>
        /// Waits the delay, so the end of the mission can be seen, then goes back to the world map;
        /// with the victory check a lost mission stays, for the defeat screen to load or quit.
        /// </summary>
        public IVisualizationItem CreateReturnToWorldMapVisualizationItem(bool checkForVictory = true, float delay = 4.5f)
        {
            // A delay of 0 or less adds no delay step, so the return follows straight after the
            // earlier steps.
            return new VisualizationQueue(nameof(CreateReturnToWorldMapVisualizationItem))
                .ThenIf(delay > 0, new DelayVisualizationItem(mUpdateDispatcher, delay))
                .ThenDo(() =>
                {
                    // Victory is read from the outcome tracking system when the step plays. With
                    // checkForVictory false the return always happens; with it true, only when a
                    // controlled team is among the victors.
                    if (!checkForVictory || HasWon(mGameworldInstance.MissionOutcomeTrackingSystem.GetVictoriousTeams()))
                        GameStateController.ReturnToWorldMap();
                });
        }

        public void AddSkillEndItem(IVisualizationItem item)
        {
            // Not played here. The item waits in the list until the next CreateContinueEndTurn
            // builds its queue.
            mSkillEndItems.Add(item);
        }

        public IVisualizationItem CreateCoverUpdateVisualizationItem(Entity entity, ICoverType coverType)
        {
            return new MoveIntoCoverVisualizationItem(Registry, entity, coverType);
        }

        public IVisualizationItem CreateStateChange(Entity target, StateChanges changes)
        {
            // Built when the step plays, so the registry and the visual entity's interest in the
            // state are checked at that moment.
            return new LazyVisualizationItem(() =>
            {
                IVisualEntity visualEntity;
                // The factory gives null in three cases: the changes carry no new state, the
                // target has no visual entity, or the visual entity does not want this state.
                if (!changes.NewStateId.HasValue || !Registry.TryGet(target.Id, out visualEntity)
                    || !ChangeStateVisualizationItem.WantsVisualizationItem(visualEntity, changes.NewStateId.Value))
                    return null;

                return new ChangeStateVisualizationItem(visualEntity, changes.NewStateId.Value);
            }, nameof(CreateStateChange));
        }

        public IVisualizationItem CreateBodyPickUpVisualizationItem(Entity source, Entity target)
        {
            // The target's visual entity is fetched with Get when the step plays, inside the
            // source's action. The body drop below works the same way.
            return OnVisualEntity(source, visualEntity => visualEntity.VisuallyPickUpBody(Registry.Get<IVisualEntity>(target.Id)));
        }

        public void PublishVisuallyUnEquipWeaponVisualization(Entity target)
        {
            // Published at once instead of returned, so it plays after whatever was published
            // before it. The same holds for the other Publish methods.
            Publish(CreateVisuallyUnEquipWeaponVisualization(target));
        }

        public void PublishVisuallyReEquipWeaponVisualization(Entity target)
        {
            Publish(CreateVisuallyReEquipWeaponVisualization(target));
        }

        public IVisualizationItem CreateVisuallyEndSkill(Entity target)
        {
            return new EndSkillVisualizationItem(Registry, target);
        }

        public IVisualizationItem CreateBodyDropDownVisualizationItem(Entity source, Entity target, Vector3D worldCoordinates)
        {
            return OnVisualEntity(source, visualEntity => visualEntity.VisuallyDropDownBody(Registry.Get<IVisualEntity>(target.Id)));
        }

        public IVisualizationItem CreateMovementSpeedChangeVisualization(Entity target, float animationSpeed)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.CharacterController.AnimatorController.SetSpeed(animationSpeed));
        }

        public IVisualizationItem CreateLootWindow(Entity source, Entity lootedEntity)
        {
            return new LootVisualizationItem(source, lootedEntity, mGameworldInstance, mScene.Selection, mScene.MainCamera, Registry, mVisualizationManager,
                mAudioManager, mVisualizationManager.InventoryUiManager, mPaperdollManager, mScene.MissionViewModel);
        }

        /// <summary>
        /// The container entity is new, so its inventory is made visible before the window opens.
        /// </summary>
        public IVisualizationItem CreateMultiLootWindow(Entity source, Entity lootedEntity)
        {
            return new VisualizationQueue(nameof(CreateMultiLootWindow))
                .Then(CreateMultiLootVisualEntityItem(lootedEntity))
                .Then(CreateLootWindow(source, lootedEntity));
        }

        public void WaitForDebugKey()
        {
            Publish(CreateWaitForDebugKey());
        }

        /// <summary>
        /// Called on the AI's worker, so the debug view is only queued here; it shows the agent's
        /// turn until the debug key is pressed.
        /// </summary>
        public void AIAgentTurnVisualization(object aiAgent, Vector2D cameraPosition)
        {
            // Nothing is queued for an agent the debug visualization is not meant to follow.
            if (!AIAgentTurnDebugVisualization.ShouldDebug(mGameworldInstance, aiAgent))
                return;

            // The camera position is cut to whole cells by truncation: (4.8, 2.3) becomes the cell
            // (4, 2).
            var cellPosition = new IntVector2D((int)cameraPosition.X, (int)cameraPosition.Y);
            // The camera moves to the cell first, always moving and not interruptible, with an
            // early exit at distance 1. Then the debug view appears, the queue waits for the key,
            // and the view is removed; each step starts after the one before it.
            Publish(new VisualizationQueue(nameof(AIAgentTurnVisualization))
                .Then(CreateCameraMoveToPositionVisualizationItem(new CameraTargetPosition(mGameworldInstance.RuntimeGrid.MapToWorldCoordinates(cellPosition)), ScreenBorder.ALWAYS_MOVE, false, 1f))
                .ThenDo(() => CreateAIAgentTurnVisualization(aiAgent))
                .Then(CreateWaitForDebugKey())
                .ThenDo(DestroyAIAgentTurnVisualization));
        }

        public void DestroyAIAgentTurnVisualization()
        {
            AIAgentTurnDebugVisualization.Destroy();
        }

        public void CreateAIAgentTurnVisualization(object aiAgent)
        {
            AIAgentTurnDebugVisualization.Create(mGameworldInstance, aiAgent);
        }

        public IVisualizationItem CreateWaitForDebugKey()
        {
            // Waits on the debug key action through the visualization manager's input manager.
            return new WaitForKeyVisualization(mVisualizationManager.InputManager, RewiredConsts.Action.Debug_DebugKey);
        }

        /// <summary>
        /// The text comes translated.
        /// </summary>
        public IVisualizationItem CreateAlertVisualizationItem(Entity entity, string textReference)
        {
            return new ActionAsVisualizationItem(() => mGameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(mGameworldInstance, textReference));
        }

        public IVisualizationItem CreateDialogueVisualizationItem(Entity source, IntVector2D sourcePosition, Entity target, string textReference, string textParameter)
        {
            // All inputs go into one context object, and the dialogue storyboard is built from it
            // now.
            return new DialogueStoryboardFactory().CreateStoryboard(mScene, new DialogueVisualizationContext
            {
                MultiplayerManager = mMultiplayerManager,
                GameworldInstance = mGameworldInstance,
                Source = source,
                SourcePosition = sourcePosition,
                Target = target,
                TextReference = textReference,
                TextParameter = textParameter
            });
        }

        /// <summary>
        /// The chance is in percent.
        /// </summary>
        public IVisualizationItem CreateBarkVisualizationItem(Entity entity, string textReference, int chance)
        {
            // The chance is rolled with the visual generator when the step plays, so every playing
            // rolls anew.
            return new ActionAsVisualizationItem(() =>
            {
                // The roll is scaled by 100 and compared strictly. A roll of 0.3 makes 30, which
                // barks for a chance of 31 but not for a chance of 30.
                if (mVisualRandomGenerator.GetRandomDouble() * 100 < chance)
                    Bark(entity, textReference);
            });
        }

        /// <summary>
        /// Only visual entities that can speak bark; the line plays at once.
        /// </summary>
        public void Bark(Entity entity, string conversation)
        {
            IBarkVisualEntity barkVisualEntity;
            // Looked up as a bark entity. A visual entity of another kind, or none at all, means
            // no bark.
            if (Registry.TryGet(entity.Id, out barkVisualEntity))
                barkVisualEntity.Bark(mGameworldInstance, conversation);
        }

        public IVisualizationItem CreateVisuallyUnEquipWeaponVisualization(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.VisuallyUnEquipWeapon());
        }

        public IVisualizationItem CreateVisuallyReEquipWeaponVisualization(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.VisuallyReEquipWeapon());
        }

        public IVisualizationItem CreateBulletSimulationVisualization(IntVector2D position, Color color, MarkerType markerType)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // Created on first use and then kept, so later steps add their positions to the
                // same instance.
                if (BulletDistributionDebugVisualization.Instance == null)
                    BulletDistributionDebugVisualization.Create(mGameworldInstance);
                // The color is converted to the engine's color type before it is drawn.
                BulletDistributionDebugVisualization.Instance.AddPosition(position, color.ToUnity(), markerType);
            });
        }

        public IVisualizationItem DestroyBulletSimulationVisualization()
        {
            return new ActionAsVisualizationItem(BulletDistributionDebugVisualization.Destroy);
        }

        public IVisualizationItem CreateWaitForAnimationEvent(Entity entity, string eventName, bool registerInConstructor = true)
        {
            return new WaitForAnimationEventVisualizationItem(Registry, entity, eventName, registerInConstructor);
        }

        public IVisualizationItem CreateVisualStealthModeUpdateItem(Entity entity, bool isConcealed)
        {
            return new VisualStealthModeUpdateVisualizationItem(entity, isConcealed);
        }

        public IVisualizationItem CreateUpdateStatusEffectsVisualizationItem(Entity entity, List<StatusEffectComponent> currentStatusEffects)
        {
            return new UpdateStatusEffectsVisualizationItem(entity, currentStatusEffects);
        }

        public IVisualizationItem CreateChangeAnimatorParametersVisualization(Entity target, IEnumerable<IAnimatorChange> changes)
        {
            return new ChangeAnimatorParametersVisualizationItem(Registry, target, changes);
        }

        public IVisualizationItem CreateSetAimingVisualization(Entity target, bool isAiming)
        {
            return new SetAimingVisualizationItem(Registry, target, isAiming);
        }

        public IVisualizationItem CreateUnarmedOverrideLayerVisualization(Entity target, AnimatorLayerOperation operation)
        {
            return OnVisualEntity(target, visualEntity =>
            {
                // Any operation other than Disable restores the layer.
                if (operation == AnimatorLayerOperation.Disable)
                    visualEntity.CharacterController.DisableUnarmedOverrideLayer();
                else
                    visualEntity.CharacterController.RestoreUnarmedOverrideLayer();
            });
        }

        public IVisualizationItem CreateInstantMoveToVisualization(Entity target, IntVector2D targetPosition)
        {
            // The path properties are worked out now, at creation, from the target cell and the
            // entity's root height. Only setting the position waits until the step plays.
            var properties = new PathPositionProperties(false, PathEvaluator.EvaluatePositionProperties(mGameworldInstance.RuntimeGrid[targetPosition], null, target.GetEntityHeightAtRoot()));
            return OnVisualEntity(target, visualEntity => visualEntity.SetPosition(targetPosition,
                mGameworldInstance.RuntimeGrid.MapToWorldCoordinates(targetPosition), properties));
        }

        public IVisualizationItem CreateRotateToDirectionVisualizationItem(Entity target, IntVector2D lookDirection)
        {
            return OnVisualEntity(target, visualEntity =>
            {
                // The direction is normalized before it is stored: (3, 4) becomes (0.6, 0.8).
                visualEntity.LookDirection = lookDirection.ToVector2D().Normalize();
                // The controller's forward is taken from the stored look direction, so both point
                // the same way.
                visualEntity.CharacterController.ForwardDirection = visualEntity.LookDirection.ToVector3();
            });
        }

        public void StartConversation(Entity source, Entity target, string textReference, string textParameter = null)
        {
            // Without a source, the dialogue's source position is the zero cell. Otherwise the
            // source's grid position is read now, not when the step plays.
            Publish(CreateDialogueVisualizationItem(source, source != null ? source.GetAgentGridPosition() : IntVector2D.Zero, target, textReference, textParameter));
        }

        public void PublishGameworldStatusValueUpdate(StatusValueModification modification, Entity activeEntity)
        {
            Publish(CreateGameworldStatusValueUpdate(modification, activeEntity));
        }

        public void PublishRotateToDirection(Entity entity, IntVector2D viewDirection)
        {
            Publish(CreateRotateToDirectionVisualizationItem(entity, viewDirection));
        }

        /// <summary>
        /// The skill end items play first. The turn then goes on unless the mission has ended or a
        /// modal window keeps the turn open; closing that window sends a command of its own, whose
        /// step goes on then. Last the selection is ready, which ends the command's action, so the
        /// next command (the window's too) is taken.
        /// </summary>
        public IVisualizationItem CreateContinueEndTurn(Action continueOrEndTurn)
        {
            // Takes a copy of the skill end items, so clearing the list afterwards leaves this
            // queue's items in place.
            var queue = new VisualizationQueue(nameof(CreateContinueEndTurn)).Then(mSkillEndItems.ToList());
            // Cleared so each item plays only once; items added later wait for the next continue.
            // Two items added by one skill both play in this queue and are then gone from the
            // list.
            mSkillEndItems.Clear();
            return queue.ThenDo(() =>
            {
                // Both checks happen when the step plays. An ended mission or a blocked continue
                // skips the call, but not the ready step that follows it.
                if (!mScene.MissionHasEnded && !mVisualizationManager.IsContinueEndTurnBlocked)
                    continueOrEndTurn();
            }).Then(SetIsBusy(false));
        }

        public void PublishHealthStateUpdate(Entity entity, IStateDefinition newState)
        {
            // Only entities that got a character visual state at spawn are updated; any other
            // entity is skipped. The consciousness and affliction updates below work the same way.
            Publish(OnCharacterVisualState(entity, visualState => visualState.UpdateHealthState(newState)));
        }

        public void PublishConsciousnessStateUpdate(Entity entity, IStateDefinition newState)
        {
            Publish(OnCharacterVisualState(entity, visualState => visualState.UpdateConsciousnessState(newState)));
        }

        public void PublishAfflictionUpdate(Entity entity)
        {
            // The afflictions are read from the entity when the step plays and passed on as a new
            // list.
            Publish(OnCharacterVisualState(entity, visualState => visualState.UpdateAfflictionStateRelatedValues(entity.GetComponents<AfflictionStateComponent>().ToList())));
        }

        public IVisualizationItem CreateSetInteractiveObjectStateVisible(Entity entity, int stateId, bool visible)
        {
            // Shows or hides only the states whose id matches; every other state keeps its
            // setting.
            return OnVisualEntity(entity, visualEntity => SetInteractiveObjectStatesActive(visualEntity, state => state.Id == stateId, visible));
        }

        public IVisualizationItem ClearAllInteractiveObjectStates(Entity entity)
        {
            return OnVisualEntity(entity, visualEntity => SetInteractiveObjectStatesActive(visualEntity, state => true, false));
        }

        private static void SetInteractiveObjectStatesActive(IVisualEntity visualEntity, Func<InteractiveObjectState, bool> isMeant, bool active)
        {
            // Inactive children are included, so a hidden state can still be found and shown
            // again.
            foreach (var state in visualEntity.CharacterController.GameObject.GetComponentsInChildren<InteractiveObjectState>(true).Where(isMeant))
                state.gameObject.SetActive(active);
        }

        /// <summary>
        /// An interactive object not yet shown gets its visual entity first; then only its current
        /// state is shown.
        /// </summary>
        public IVisualizationItem CreateInitializeInteractiveObjectState(Entity entity, int currentState)
        {
            // The check runs when the step plays, and an object that already has a visual entity
            // is not created again. Hiding all states before showing the current one leaves
            // exactly one visible: with states 1, 2 and 3 and current state 2, only state 2 stays
            // active.
            return new VisualizationQueue(nameof(CreateInitializeInteractiveObjectState))
                .Then(new LazyVisualizationItem(() => Registry.ExistsAs<IVisualEntity>(entity.Id) ? null
                    : new InteractiveObjectStoryboardFactory(mScene).CreateStoryboard(mVisualizationManager.VisualEntityFactory.CreateInteractiveObject(entity))))
                .Then(ClearAllInteractiveObjectStates(entity))
                .Then(CreateSetInteractiveObjectStateVisible(entity, currentState, true));
        }

        public IVisualizationItem CreateInteractiveObjectTransition(Entity entity, int oldState, int newStateId)
        {
            // The visual entity is fetched with Get when the step plays, so the object must have
            // one by then.
            return new LazyVisualizationItem(() => new InteractiveObjectTransitionVisualizationItem(Registry.Get<IVisualEntity>(entity.Id), oldState, newStateId, mAudioManager),
                nameof(CreateInteractiveObjectTransition));
        }

        public IVisualizationItem CreateCameraStopVisualizationItem()
        {
            return new ActionAsVisualizationItem(() => mScene.MainCamera.Stop());
        }

        public IVisualizationItem CreateDespawnWorldMapAgentVisualizationItem(Entity target)
        {
            // Only a visual entity of the meta-agent kind is removed for the id.
            return new ActionAsVisualizationItem(() => Registry.RemoveVisualEntity<IVisualMetaAgentEntity>(target.Id));
        }

        public IVisualizationItem CreateAoETileVisualizationItem(Entity entity, IntVector2D position)
        {
            return new ActionAsVisualizationItem(() => ShowAreaOfEffectTile(entity, position));
        }

        public IVisualizationItem SpreadAoETileVisualizationItem(Entity entity, IntVector2D position, IntVector2D tileEffectOrigin)
        {
            // Spread tiles pass the same check as new ones, so a tile that is already shown is not
            // shown again.
            return new ActionAsVisualizationItem(() => ShowAreaOfEffectTile(entity, position));
        }

        /// <summary>
        /// A tile shows the area's prefab once, as long as its effect lasts.
        /// </summary>
        private void ShowAreaOfEffectTile(Entity entity, IntVector2D position)
        {
            // Read when the step plays, so the tile's effect has to be active at that moment.
            var areaOfEffect = entity.GetComponent<AreaOfEffectComponent>();
            TileEffect tileEffect;
            // A position with no active effect, or whose effect already has its object, adds
            // nothing.
            if (!areaOfEffect.ActiveEffectTiles.TryGetValue(position, out tileEffect) || mAreaOfEffectTiles.ContainsKey(tileEffect))
                return;

            // One new copy of the area's prefab is made for each tile effect.
            var tile = UnityEngine.Object.Instantiate(new LocalResourceLoader().LoadResource<UnityEngine.GameObject>(areaOfEffect.PrefabPath));
            tile.transform.position = CellToWorldPosition(mGameworldInstance.RuntimeGrid, position);
            // Keyed by the tile effect, so the expiry step finds the same object.
            mAreaOfEffectTiles.Add(tileEffect, tile);
        }

        public IVisualizationItem CreateAoETilesExpiredVisualizationItem(Entity entity, List<TileEffect> expiredTiles)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // Expired tiles that never got an object are passed over.
                foreach (var tileEffect in expiredTiles)
                {
                    UnityEngine.GameObject tile;
                    if (mAreaOfEffectTiles.TryGetValue(tileEffect, out tile))
                    {
                        UnityEngine.Object.Destroy(tile);
                        // Removed from the dictionary as well as destroyed, so no entry is left
                        // pointing at a destroyed object.
                        mAreaOfEffectTiles.Remove(tileEffect);
                    }
                }
            });
        }

        /// <summary>
        /// Keeps the animators' speeds for a later pop and plays at normal speed.
        /// </summary>
        public IVisualizationItem CreatePushAnimationSpeedVisualization(Entity entity)
        {
            return OnVisualEntity(entity, visualEntity => visualEntity.CharacterController.AnimatorController.PushSpeed(1f));
        }

        public IVisualizationItem CreateStartSkillVisualization(Entity source, int skillId, bool shouldExplicitlyPerformVisible)
        {
            return new StartSkillVisualizationItem(Registry, source, skillId, shouldExplicitlyPerformVisible);
        }

        public IVisualizationItem CreateSideSteppingVisualization(Entity source, Vector3D sourcePosition, Vector3D targetWorldPosition, Vector3D? sideStepDirection, bool isAiming, bool forceNewSideStepping,
            bool useExplicitSideStepExit, bool isOverwatch)
        {
            // Both positions become engine vectors now; the side-step direction stays optional.
            return new SideSteppingVisualizationItem(Registry, source, sourcePosition.ToVector3(), targetWorldPosition.ToVector3(), sideStepDirection, isAiming,
                forceNewSideStepping, useExplicitSideStepExit, isOverwatch);
        }

        public IVisualizationItem CreateLeaveSideSteppingVisualization(Entity source, Vector3D position, ICoverType coverType, bool forceLeaveSideStepping, bool alwaysExecuteLeaveSideStep, bool shouldCrouch)
        {
            return new LeaveSideSteppingVisualizationItem(Registry, source, position, coverType, alwaysExecuteLeaveSideStep, shouldCrouch);
        }

        public IVisualizationItem CreateNoiseVisualizationItem(string prefab, IntVector2D position)
        {
            return new NoiseVisualizationItem(mGameworldInstance.RuntimeGrid, prefab, position);
        }

        public IVisualizationItem CreatePushCameraSnapshotVisualizationItem()
        {
            return new PushCameraSnapshotVisualizationItem(mScene.MainCamera);
        }

        public IVisualizationItem CreatePopCameraSnapshotVisualizationItem(bool ignoreSnapshot, PopCameraSnapshotConfig snapshotConfig, bool isInterruptable, float earlyExitDistance)
        {
            return new PopCameraSnapshotVisualizationItem(mScene.MainCamera, ignoreSnapshot, snapshotConfig, isInterruptable, earlyExitDistance);
        }

        /// <summary>
        /// The tag stays on the entity's object; a second call changes its texts.
        /// </summary>
        public IVisualizationItem AddOrAdjustVisualEntityTag(Entity entity, string reference, string smallReference)
        {
            return OnVisualEntity(entity, visualEntity =>
            {
                var gameObject = visualEntity.CharacterController.GameObject;
                // GetComponent gives null while the object has no tag, and only then is a tag
                // added.
                var tag = gameObject.GetComponent<VisualEntityTagComponent>();
                if (tag == null)
                    tag = gameObject.AddComponent<VisualEntityTagComponent>();
                tag.Set(reference, smallReference);
            });
        }

        public IVisualizationItem CreateWaitForAnyKey()
        {
            return new WaitForKeyVisualization(mVisualizationManager.InputManager, RewiredConsts.Action.Default_AnyKey);
        }

        public IVisualizationItem CreateDetectionLineVisualizationItem(Entity source, Entity target)
        {
            // The team info comes from the environment entity's component and is read now.
            return new DetectionLineVisualizationItem(source, target, Registry, mUpdateDispatcher, mScene.EntitySystem, mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>());
        }

        public IVisualizationItem CreateRemoveDetectionLinesVisualizationItem(Entity entity)
        {
            return OnVisualEntity(entity, visualEntity => visualEntity.RemoveDetectionLines());
        }

        public IVisualizationItem CreateFloatingTextVisualizationItem(IntVector2D position, string text, string style, bool callbackWaitForFinish = false)
        {
            // The cell becomes a world position now, including the cell's height.
            return new PositionFloatingTextVisualizationItem(mScene, CellToWorldPosition(mGameworldInstance.RuntimeGrid, position), text, style, callbackWaitForFinish);
        }

        public IVisualizationItem CreateNodeMovementVisualization(Entity agentToMove, string startingGraphNodeID, Entity targetNode, bool teleport = false)
        {
            // The agent is given by its entity id and the target by its graph node id.
            return new MoveToNodeVisualizationItem(agentToMove.Id, startingGraphNodeID, targetNode.GetGraphNodeId(), mScene.VisualNodeManager, Registry, teleport);
        }

        /// <summary>
        /// The battle loads when the queue reaches the step, after what came before it was shown.
        /// </summary>
        public void PublishLoadLevelVisualizationItem(string levelName)
        {
            Publish(new ActionAsVisualizationItem(() => GameStateController.LoadBattle(levelName)));
        }

        public IVisualizationItem CreateWorldMapAgentViewUpdateItem(Entity entity)
        {
            // Only a visual meta-agent entity for the id gets its visuals updated.
            return new VisualEntityActionVisualizationItem<IVisualMetaAgentEntity>(Registry, entity, agent => agent.UpdateVisuals());
        }

        /// <summary>
        /// A node not yet shown gets its visual node, wired to its state; a shown one updates.
        /// </summary>
        public IVisualizationItem CreateWorldMapNodeUpdateVisualizationItem(Entity nodeEntity)
        {
            return new LazyVisualizationItem(() =>
            {
                IVisualWorldMapNodeEntity visualNode;
                if (Registry.TryGet(nodeEntity.Id, out visualNode))
                    return new ActionAsVisualizationItem(visualNode.UpdateNodeState);

                // With no node found, the visual node is created at play time and shown through a
                // new storyboard.
                return new WorldMapNodeStoryboardFactory(mScene).CreateStoryboard(mVisualizationManager.VisualEntityFactory.CreateWorldMapNode(nodeEntity));
            }, nameof(CreateWorldMapNodeUpdateVisualizationItem));
        }

        public IVisualizationItem CreateWorldMapNodeGraphPathfindingVisualizationItem()
        {
            // The visual node manager redraws the roads when the step plays.
            return new ActionAsVisualizationItem(() => mScene.VisualNodeManager.UpdateRoads());
        }

        public IVisualizationItem CreateAnimationFloatTweenParameterVisualizationItem(AnimatorParameterFloat parameter, float to, float duration, Entity entity)
        {
            return new FloatAnimationTweenVisulizationItem(parameter, to, duration, entity, Registry);
        }

        public IVisualizationItem CreateInventorySlotUpdateVisualizationItem(Entity entity, Slot slot)
        {
            // Any slot change updates the entity's whole inventory.
            return CreateInventoryUpdateVisualizationItem(entity);
        }

        /// <summary>
        /// Given an item, its view model updates; given an owner, its inventory does.
        /// </summary>
        public IVisualizationItem CreateInventoryItemUpdateVisualizationItem(Entity item)
        {
            return new ActionAsVisualizationItem(() =>
            {
                IVisualInventoryItemEntity visualItem;
                // Each lookup asks the registry for a different kind of visual entity under the
                // item's id, so one, both or neither update may run. The item view model has to be
                // an InventoryItemViewModel for the cast to succeed.
                if (Registry.TryGet(item.Id, out visualItem))
                    ((InventoryItemViewModel)visualItem.ItemViewModel).Update();

                IInventoryVisualEntity owner;
                if (Registry.TryGet(item.Id, out owner))
                    owner.InventoryViewModel.Update();
            });
        }

        public IVisualizationItem CreateInventoryUpdateVisualizationItem(Entity entity)
        {
            // Only a visual entity that carries an inventory is updated.
            return new VisualEntityActionVisualizationItem<IInventoryVisualEntity>(Registry, entity, owner => owner.InventoryViewModel.Update());
        }

        public IVisualizationItem CreateInventoryPickItemVisualizationItem(Entity item, Entity owner)
        {
            return new ActionAsVisualizationItem(() =>
            {
                var inventoryUiManager = mVisualizationManager.InventoryUiManager;
                // Finds the item's UI controller for this owner and picks the item up for drag and
                // drop.
                inventoryUiManager.PickItem(inventoryUiManager.GetItemUiController(item, owner), owner, SelectedItemPurpose.DragAndDrop);
            });
        }

        /// <summary>
        /// The item's inventory view is made when the queue reaches the step, unless it exists; a
        /// world object of the item on the map is another kind and doesn't count.
        /// </summary>
        public IVisualizationItem CreateLazyInventoryVisualEntityItem(Entity entity)
        {
            return new LazyVisualizationItem(() => Registry.ExistsAs<IVisualInventoryItemEntity>(entity.Id) ? null
                : new InventoryItemStoryboardFactory(mScene).CreateStoryboard(entity, mVisualizationManager.VisualEntityFactory), nameof(CreateLazyInventoryVisualEntityItem));
        }

        public IVisualizationItem CreateUpdateDayNightCycleVisualizationItem(float timeOfDay, bool instant = false)
        {
            return new UpdateDayNightCycleVisualizationItem(timeOfDay, mAudioManager, instant);
        }

        /// <summary>
        /// The recruited character was added to the screen when it was shown; its view model now
        /// joins the player's characters.
        /// </summary>
        public IVisualizationItem CreateAddEntityToPlayerBattleCharactersVisualizationItem(Entity entity)
        {
            return new ActionAsVisualizationItem(() =>
            {
                var characterViewModel = mScene.MissionViewModel.GetBattleCharacterViewModel(entity);
                // Skips a character with no view model and one that is already listed, so playing
                // the step twice adds it only once.
                if (characterViewModel != null && !mScene.MissionViewModel.PlayerBattleCharacters.Contains(characterViewModel))
                    mScene.MissionViewModel.PlayerBattleCharacters.Add(characterViewModel);
            });
        }

        public IVisualizationItem CreateUpdateCharacterControllableByPlayerVisualizationItem(Entity entity)
        {
            return OnVisualEntity(entity, visualEntity => visualEntity.CharacterViewModel.UpdateIsCharacterControllableByMe());
        }

        public IVisualizationItem CreateMultiLootVisualEntityItem(Entity entity)
        {
            // The visual entity is created when the step plays and then added to the scene.
            return new ActionAsVisualizationItem(() => mScene.AddEntity(mVisualizationManager.VisualEntityFactory.CreateMultiLootItem(entity)));
        }

        public IVisualizationItem CreateDestroyAllVisualEntityVisualizationItem(Entity target)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // The mission view model lets go of the entities first; then the registry removes
                // every visual entity of the id.
                mScene.MissionViewModel.RemoveAllVisualEntities(target.Id);
                Registry.RemoveAllVisualEntity(target.Id);
            });
        }

        public IVisualizationItem CreateDestroyWorldObjectVisualEntityItem(Entity target)
        {
            return new ActionAsVisualizationItem(() => Registry.RemoveVisualEntity<IVisualEntity>(target.Id));
        }

        public IVisualizationItem CreateTriggerAudioGlobalEventVisualizationItem(List<AudioGlobalEvent> events)
        {
            // The events fire in list order.
            return new ActionAsVisualizationItem(() => events.ForEach(mAudioManager.Trigger));
        }

        public IVisualizationItem CreateTriggerAudioGameobjectEventVisualizationItem(Entity target, List<AudioGameobjectEvent> events)
        {
            // Each event fires on the character's game object, in list order.
            return OnVisualEntity(target, visualEntity => events.ForEach(@event => mAudioManager.Trigger(visualEntity.CharacterController.GameObject, @event)));
        }

        public void PublishSetGameobjectAudioParameter<T>(Entity entity, AudioGameobjectParameter<T> parameter, T value)
        {
            Publish(OnVisualEntity(entity, visualEntity => mAudioManager.SetGameobject(visualEntity.CharacterController.GameObject, parameter, value)));
        }

        /// <summary>
        /// A bark of no one in particular, heard over the whole map.
        /// </summary>
        public IVisualizationItem CreateGlobalBarkVisualizationItem(string textReference, int chance)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // Uses the same roll as a single entity's bark. The line has no speaker and uses
                // the zero cell as its position.
                if (mVisualRandomGenerator.GetRandomDouble() * 100 < chance)
                    mGameworldInstance.MetaSystemsContext.DialogueSystem.Bark(mGameworldInstance, textReference, null, IntVector2D.Zero, null);
            });
        }

        public IVisualizationItem CreateChangeRageStateAnimatorVisualization(Entity target, bool state)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.CharacterController.SetEnragedState(state));
        }

        public IVisualizationItem CreateSetAudioGameObjectParametersVisualization(Entity target, AudioParameterList audioParameters)
        {
            return OnVisualEntity(target, visualEntity => mAudioManager.SetGameobject(visualEntity.CharacterController.GameObject, audioParameters));
        }

        public IVisualizationItem CreateDisableWeaponOverridesVisualizationItem(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.DisableWeaponOverrides());
        }

        public IVisualizationItem CreateReenableWeaponOverridesVisualization(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.ReenableWeaponOverrides());
        }

        public IVisualizationItem CreateVisualOverwatchUpdateItem(Entity entity)
        {
            return new VisualOverwatchModeUpdateVisualizationItem(entity);
        }

        public IVisualizationItem CreateAllowEquippedWeaponVisualization(Entity target, bool allow)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.AllowEquippedWeapon(allow));
        }

        public IVisualizationItem CreateEquipGearVisualization(Entity entity, Entity item)
        {
            return OnVisualEntity(entity, visualEntity => visualEntity.EquipGear(item));
        }

        /// <summary>
        /// The entity's figure on the map is read where it has one (a dropped item's world object,
        /// not the inventory view it got first), else its first visual entity (a world-map
        /// agent's). An entity without a visual entity can't be seen either.
        /// </summary>
        public bool IsVisualEntityInvisible(Entity entity)
        {
            // VisualEntityOf looks for an IVisualEntity. Only when it finds none is the id looked
            // up again as any generic visual entity.
            IGenericVisualEntity visualEntity = VisualEntityOf(entity);
            // If both lookups fail, the entity counts as invisible; otherwise the visibility of
            // the entity found decides.
            return (visualEntity == null && !Registry.TryGet(entity.Id, out visualEntity)) || visualEntity.Visibility == VisualEntityVisibility.Invisible;
        }

        public IVisualizationItem CreateSetDefaultOutlineVisualizationItem(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.CharacterController.UpdateOutline(OutlineSetup.OUTLINE_ENTITY_DEFAULT));
        }

        public IVisualizationItem CreateRemoveOutlineVisualizationItem(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.CharacterController.RemoveOutline());
        }

        public IVisualizationItem CreateBattleObjectivesStateUpdateVisualizationItem(BattleObjectiveStateComponent component)
        {
            return new ActionAsVisualizationItem(() => mScene.MissionViewModel.BattleObjectives.UpdateCurrentState(component));
        }

        public IVisualizationItem CreateSetStanceInCharacterControllerVisualizationItem(Entity target, int stance)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.CharacterController.SetStance(stance));
        }

        public IVisualizationItem CreateSetUnityEntityControllerLayerVisualizationItem(Entity entity, string layerName)
        {
            return OnVisualEntity(entity, visualEntity => visualEntity.CharacterController.MoveToLayer(layerName));
        }

        public IVisualizationItem CreateSetDeadOrUnconsciousAnimationParameters(Entity target, bool isUnconscious, bool isDead)
        {
            // Both flags go in one change: isUnconscious true with isDead false turns Unconscious
            // on and Dead off together.
            return CreateChangeAnimatorParametersVisualization(target, new IAnimatorChange[]
            {
                new AnimatorParameterChangeBool(AnimatorParameters.Unconscious, isUnconscious),
                new AnimatorParameterChangeBool(AnimatorParameters.Dead, isDead)
            });
        }

        /// <summary>
        /// Only this client's selection takes the decoy of its own character.
        /// </summary>
        public IVisualizationItem CreateSetSelectedDecoyItem(Entity entity, Entity item)
        {
            return new ActionAsVisualizationItem(() =>
            {
                if (mScene.Selection.IsControlledByMyPlayer(entity))
                    mScene.Selection.SetDecoyItem(item);
            });
        }

        public IVisualizationItem CreateUnregisterEntityVisualizationItem(Entity entity)
        {
            return new UnregisterEntityVisualizationItem(mGameworldInstance, entity);
        }

        public IVisualizationItem CreateSwitchToValidMercVisualizationItem()
        {
            return new SwitchToValidMercVisualizationItem(mScene.Selection);
        }

        public IVisualizationItem CreateLosVisualizationItem(Entity source, IntVector2D endPosition, ILineOfSightResult result)
        {
            return new ActionAsVisualizationItem(() =>
            {
                LineOfSightResultHeight.DebugInfo debugInfo;
                // Builds the line-of-sight line from the result on the runtime grid and shows it
                // when the step plays.
                LineOfSightVisualizationDrawer.ResultToLosLine(result, mGameworldInstance.RuntimeGrid, source, out debugInfo, true).Show();
            });
        }

        public IVisualizationItem CreateValidateEntityOrientationVisualizationItem(HashSet<Entity> groupMembers)
        {
            return new ValidateEntityOrienationVisualizationItem(Registry, groupMembers);
        }

        /// <summary>
        /// A game loaded during an AI turn goes on with the player's controls off, as during any
        /// AI move.
        /// </summary>
        public IVisualizationItem CreateStartLoadedGameVisualizationItem(bool currentGroupIsAIControlled)
        {
            return new ActionAsVisualizationItem(() =>
            {
                if (currentGroupIsAIControlled)
                    mScene.DisableUserControlsDuringAIMove();
                else
                    mScene.EnableUserControlsDuringAIMove();
            });
        }

        /// <summary>
        /// A visual entity that can come back is only hidden; any other is taken away.
        /// </summary>
        public IVisualizationItem CreateDespawnVisualEntityVisualizationItem(Entity entity, bool canBeReactivated)
        {
            // A non-reactivable entity loses every visual entity it has. A reactivable one stays
            // registered, turns invisible and leaves only the mission view model.
            if (!canBeReactivated)
                return CreateDestroyAllVisualEntityVisualizationItem(entity);

            return OnVisualEntity(entity, visualEntity =>
            {
                visualEntity.PropagateCharacterVisibility(VisualEntityVisibility.Invisible);
                mScene.MissionViewModel.RemoveEntity(visualEntity);
            });
        }

        public IVisualizationItem CreateTutorialMessageVisualizationItem(string tutorialIdentifier)
        {
            return new TutorialMessageVisualizationItem(mVisualizationManager.InventoryUiManager, mVisualizationManager.InputManager, mGameworldInstance,
                mGenericLoadingScreenViewModel, mScene.MissionViewModel, tutorialIdentifier);
        }

        public IVisualizationItem CreateGameOutroVisualizationItem()
        {
            return new GameOutroVisualizationItem(mVisualizationManager, mAudioManager, mScene.MissionViewModel);
        }

        public IVisualizationItem CreateSetIdleBarkEnabledVisualizationItem(Entity target, bool enabled)
        {
            return OnVisualEntity(target, visualEntity =>
            {
                if (enabled)
                    visualEntity.ResumeIdleBarks();
                else
                    visualEntity.PauseIdleBarks();
            });
        }

        public IVisualizationItem CreateSetCharacterAllowToCrouchVisualizationItem(Entity target, bool isAllowedToCrouch)
        {
            // Goes through OnCharacterController, so only the concrete controller type takes the
            // flag. The step-sound flag below works the same way.
            return OnCharacterController(target, characterController => characterController.IsAllowedToCrouch = isAllowedToCrouch);
        }

        public IVisualizationItem CreateSetShowStepSoundVisualizationVisualizationItem(Entity target, bool showStepSoundVisualization)
        {
            return OnCharacterController(target, characterController => characterController.ShowStepSoundVisualization = showStepSoundVisualization);
        }

        public IVisualizationItem CreatePushCinematicScopeVisualizationItem(bool enabled)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // The camera and the mission view model take the same value, so the two agree.
                mScene.MainCamera.CinematicScopeEnabled = enabled;
                mScene.MissionViewModel.SetCinematicScope(enabled);
            });
        }

        public IVisualizationItem CreateStatusValueUpdate(Entity entity, StatusValueModification statusValueChanged)
        {
            return new StatusValueUpdateVisualizationItem(entity, statusValueChanged);
        }

        public IVisualizationItem CreateSelectLastMercenaryStoryboard(Entity entity)
        {
            return new SelectLastMercenaryVisualizationItem(entity, mVisualizationManager, mGameworldInstance, mScene.Selection);
        }

        public IVisualizationItem CreateWaitForAllPlayer()
        {
            return new WaitForAllPlayerVisualization(mMultiplayerManager, mGameworldInstance.MetaSystemsContext.EventSystem);
        }

        public void PushVisualPosition(Entity entity, IntVector2D targetPosition)
        {
            // Publishes the instant move at once instead of returning it.
            Publish(CreateInstantMoveToVisualization(entity, targetPosition));
        }

        public IVisualizationItem CreateUpdatePrefabVisualizationItem(Entity entity)
        {
            // The factory's own method is the action, run on the visual entity when the step
            // plays.
            return OnVisualEntity(entity, mVisualizationManager.VisualEntityFactory.UpdateCharacterController);
        }

        /// <summary>
        /// The weapon's owner shows the mods; a weapon nobody holds shows none.
        /// </summary>
        public IVisualizationItem CreateUpdateWeaponModsVisualizationItem(Entity weapon)
        {
            return new LazyVisualizationItem(() =>
            {
                var ownerComponent = weapon.GetComponent<OwnerComponent>();
                // The owner is read when the step plays, and a weapon with no owner component
                // gives no item.
                return ownerComponent == null ? null : OnVisualEntity(ownerComponent.Owner, visualEntity => visualEntity.UpdateWeaponMods(weapon));
            }, nameof(CreateUpdateWeaponModsVisualizationItem));
        }

        public IVisualizationItem CreateOptionsMenuVisualizationItem(Entity entity)
        {
            // Opening and closing send the same event type, told apart by Open.
            return new ActionAsVisualizationItem(() => PublishEvent(new OptionsMenuEvent { Target = entity, Open = true }));
        }

        public IVisualizationItem CreateCloseOptionsMenuVisualizationItem(Entity target)
        {
            return new ActionAsVisualizationItem(() => PublishEvent(new OptionsMenuEvent { Target = target, Open = false }));
        }

        /// <summary>
        /// A window already closed by its player stays closed.
        /// </summary>
        public IVisualizationItem CreateCloseLootWindowVisualizationItem(Entity target)
        {
            return new ActionAsVisualizationItem(() =>
            {
                if (mVisualizationManager.InventoryUiManager.IsInventoryOpen())
                    mVisualizationManager.InventoryUiManager.CloseInventory();
            });
        }

        public IVisualizationItem CreateAttachSpecialBehaviourVisualizationItem(Entity target, string behaviour, bool attachBehaviour)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.AttachSpecialBehaviour(behaviour, attachBehaviour));
        }

        public IVisualizationItem SetIsBusy(bool isBusy)
        {
            return new ActionAsVisualizationItem(() =>
            {
                // CreateContinueEndTurn ends with the ready call.
                if (isBusy)
                    mScene.Selection.OnBusy();
                else
                    mScene.Selection.OnReady();
            });
        }

        public IVisualizationItem CreateResetAimingPositionVisualizationItem(Entity target)
        {
            return OnVisualEntity(target, visualEntity => visualEntity.CharacterController.AimAtTarget(false));
        }

        /// <summary>
        /// Saves at once, when autosaves are on for the level.
        /// </summary>
        public void CreateRestartPoint()
        {
            (mGameworldInstance.AutoSaveListener as AutoSaveListener)?.CreateRestartPoint();
        }

        private IVisualEntity VisualEntityOf(Entity entity)
        {
            // A null entity gives null without asking the registry, and an unregistered entity
            // gives null as well.
            IVisualEntity visualEntity = null;
            if (entity != null)
                Registry.TryGet(entity.Id, out visualEntity);
            return visualEntity;
        }

        private IVisualizationItem OnVisualEntity(Entity entity, Action<IVisualEntity> action)
        {
            // The item gets the registry and the entity rather than a visual entity, so the lookup
            // happens inside the item.
            return new VisualEntityActionVisualizationItem<IVisualEntity>(Registry, entity, action);
        }

        private IVisualizationItem OnCharacterController(Entity entity, Action<UnityCommons.CharacterControls.CharacterController> action)
        {
            return OnVisualEntity(entity, visualEntity =>
            {
                // Any other controller type is skipped without an error.
                var characterController = visualEntity.CharacterController as UnityCommons.CharacterControls.CharacterController;
                if (characterController != null)
                    action(characterController);
            });
        }

        /// <summary>
        /// Static because it needs no factory state, only the entity's own component, which is read
        /// when the step plays.
        /// </summary>
        private static IVisualizationItem OnCharacterVisualState(Entity entity, Action<CharacterVisualStateComponent> action)
        {
            return new ActionAsVisualizationItem(() =>
            {
                CharacterVisualStateComponent visualState;
                if (entity.TryGetComponent(out visualState))
                    action(visualState);
            });
        }

        private void Publish(IVisualizationItem item)
        {
            // Every published step goes to the gameworld's publisher and plays after the steps
            // published before it.
            mGameworldInstance.VisualizationPublisher.Publish(item);
        }

        private void PublishEvent<T>(T @event) where T : Dalvevio.Events.IEvent
        {
            // A new publisher is made for each event and disposed after the single publish.
            using (var eventPublisher = new EventPublisher(mGameworldInstance.MetaSystemsContext.EventSystem))
                eventPublisher.PublishEvent(@event);
        }
    }
}
