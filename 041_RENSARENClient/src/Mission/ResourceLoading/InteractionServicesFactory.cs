/*
 * Builds the per-mission interaction services (camera controller, pointer tracking, selection,
 * highlighting, grid picking and mission commands), choosing world-map or battle variants from one
 * flag. CreateInteractionServices is the only public entry point. It first stores the visual
 * entity registry in a field, which the private helpers that build the active entity and the
 * highlighters read from there. The active entity, selected target and pointer tracker are each
 * created once and shared by highlighting, selection visualization and selection. Highlighting and
 * selection need each other, so the highlighting controller is built first and wired to the
 * selection afterwards through Initialize.
 */
namespace RENSAREN.Client.Mission.ResourceLoading
{
    using System.Collections.Generic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    using Core.Compatibility.Coverage;
    using Core.Compatibility.Logging;
    using Core.Compatibility.Timing;
    using RENSAREN.Core.Compatibility.Math;
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.ResourceLoading;
    using RENSAREN.UnityCommons.Visualization.GameCamera;
    using RENSAREN.UnityCommons.Visualization.JANCamera;
    using Visualization;
    using Visualization.Agents;
    using Visualization.Camera;
    using Visualization.Picker;
    using Visualization.Picker.Highlighting;
    using Visualization.Picker.MetaGameplay;
    using Selection;
    using UIController.BattleUI;
    using UnityEngine;
    using UserInterface;
    using UserInterface.Setup;
    using IInputManager = RENSAREN.UnityCommons.Input.IInputManager;
    using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
    using MovementRangeVisualization = RENSAREN.Client.Visualization.Campaign.MovementRangeVisualization;
    using PrefabCameraControllerFactory = RENSAREN.Client.Visualization.Campaign.PrefabCameraControllerFactory;
    using SelectionVisualization = RENSAREN.Client.Visualization.Campaign.SelectionVisualization;
    using TargetEvaluator = RENSAREN.Client.Visualization.Campaign.TargetEvaluator;

    /// <summary>
    /// The static data is kept for the factory's lifetime, but the registry field is replaced on
    /// every CreateInteractionServices call, so the helpers always see the registry of the most
    /// recent call.
    /// </summary>
    [IgnoreForCoverage]
    public class InteractionServicesFactory
    {
        /// <summary>
        /// Only handed on to the selection managers.
        /// </summary>
        private readonly IStaticData mStaticData;
        /// <summary>
        /// Null until the first CreateInteractionServices call assigns it. The private helpers that
        /// read it are reached only from that method, after the assignment.
        /// </summary>
        private IVisualEntityRegistry mVisualEntityRegistry;

        public InteractionServicesFactory(IStaticData staticData)
        {
            mStaticData = staticData;
        }

        /// <summary>
        /// levelIsWorldMap selects the variant of the mouse position converter, highlighting
        /// controller, selection visualization, selection manager and grid picker. The active
        /// entity instead picks its battle-context skills from the gameworld's level information.
        /// Besides returning the services, the call has side effects: it may add a field-of-view
        /// visualization to the mission, registers the commands with the gameworld, registers
        /// highlighters with the update dispatcher in battles, and sets up skill confirmation and
        /// camera input.
        /// </summary>
        public IInteractionServices CreateInteractionServices(
            IMissionInstance missionInstance, IGameworldInstance gameworldInstance, IInputManager inputManager,
            IInputController inputController, int playerId, IActiveTeam activeTeam, IUpdateDispatcher updateDispatcher,
            bool levelIsWorldMap, IVisualEntityRegistry visualEntityRegistry, IOverGuiCheck overGuiCheck)
        {
            // Must run before CreateActiveEntity and the highlighting helpers below, which read
            // this field.
            mVisualEntityRegistry = visualEntityRegistry;
            // A new camera controller is created on each call. It is built first because both the
            // field-of-view setup and the battle mouse converter use it.
            IUnityCameraController cameraController = new PrefabCameraControllerFactory().Create();
            var grid = gameworldInstance.RuntimeGrid;
            CreateFieldOfViewVisualization(missionInstance, cameraController);
            // The world map resolves pointer positions through the node graph system and the
            // visual entity registry. Battles use the physics helper, a wrapped camera, the
            // over-GUI check and the runtime grid.
            IMousePositionConverter mousePositionConverter = levelIsWorldMap
                ? new WorldMapMousePositionConverter(gameworldInstance.MetaSystemsContext.NodeGraphSystem, visualEntityRegistry)
                : new MousePositionConverter(RENSAREN.UnityCommons.Visualization.Utilities.Physics.Instance, overGuiCheck, new CameraWrapper(cameraController.Camera), grid);
            // This one tracker goes to highlighting, to the selection manager (in two parameters)
            // and to camera input mapping. It is also returned as the PointerTracker service.
            var pointerTracker = new CachedPointerTracker(mousePositionConverter, overGuiCheck, updateDispatcher, true);
            var activeEntity = CreateActiveEntity(gameworldInstance, playerId);
            // A single SelectedTarget is shared by the battle highlighting controller (as its
            // active target), by Targets and by the selection manager.
            var selectedTarget = new SelectedTarget();
            var highlightingController = levelIsWorldMap
                ? CreateWorldMapHighlightingController(pointerTracker, activeEntity)
                : CreateGameHighlightingController(gameworldInstance, pointerTracker, activeEntity,
                    cameraController, selectedTarget, updateDispatcher);
            var selectionVisualization = levelIsWorldMap
                ? CreateWorldMapSelectionVisualization(visualEntityRegistry, activeEntity)
                : CreateSelectionVisualization(gameworldInstance, activeEntity);
            // This evaluator serves the mission commands. CreateActiveEntity builds a separate
            // evaluator from the same arguments for the active skill.
            var targetEvaluator = new TargetEvaluator(gameworldInstance.MetaSystemsContext.EntitySystem,
                visualEntityRegistry, gameworldInstance.ActivityDryRunner, gameworldInstance.StaticData);
            var commands = new MissionCommands(activeEntity, missionInstance.GameworldCommunicationTarget,
                missionInstance.GameworldInstance, targetEvaluator);
            // Registers the commands with the gameworld under the
            // IExpectedCommandSequenceController interface.
            gameworldInstance.Add<IExpectedCommandSequenceController>(commands);
            // Targets combines the active entity's skill and selected item skill with the shared
            // selected target.
            var targets = new Targets(activeEntity.ActiveSkill, activeEntity.SelectedItemSkill, selectedTarget, gameworldInstance.SkillSystem);
            // Both managers take the same dependencies, except that the battle manager also
            // receives the camera controller.
            ISelection selection = levelIsWorldMap
                ? new WorldMapSelectionManager(playerId,
                    commands, gameworldInstance, highlightingController, selectionVisualization, activeEntity, selectedTarget, activeTeam,
                    mStaticData, pointerTracker, visualEntityRegistry, pointerTracker, targets)
                : new BattleSelectionManager(playerId,
                    commands, gameworldInstance, highlightingController, selectionVisualization, activeEntity, selectedTarget, activeTeam,
                    mStaticData, pointerTracker, cameraController, visualEntityRegistry, pointerTracker, targets);
            // The selection constructor already took the highlighting controller, so the link from
            // highlighting back to the selection can only be set now.
            highlightingController.Initialize(selection);
            // Uses the same converter as the pointer tracker and is bound to the selection built
            // above.
            IGridPicker gridPicker = levelIsWorldMap
                ? new WorldMapGridPicker(mousePositionConverter, selection)
                : new GridPicker(mousePositionConverter, selection);
            // Connects the input manager, input controller, grid picker and event system to the
            // selection. The object itself is not part of the returned services.
            new TwoWaySkillConfirmation(inputManager, inputController, gridPicker, gameworldInstance.MetaSystemsContext.EventSystem).Init(selection);
            // The input controller is assigned before InitInputMapping runs, so it is already in
            // place when the mapping is set up.
            cameraController.InputController = inputController;
            cameraController.InitInputMapping(pointerTracker, inputManager);
            // The highlighting controller, active entity and target evaluator are not exposed
            // directly here.
            return new InteractionServices
            {
                MainCameraController = cameraController,
                GridPicker = gridPicker,
                PointerTracker = pointerTracker,
                InputManager = inputManager,
                Selection = selection,
                VisualEntityRegistry = visualEntityRegistry,
                MissionCommands = commands,
                SelectionVisualization = selectionVisualization
            };
        }

        /// <summary>
        /// Does nothing when the level shows the whole map. It logs and stops when the camera has
        /// no field-of-view renderer. Otherwise it sizes the renderer to the grid and adds a
        /// field-of-view visualization built on that renderer to the mission's list. For example, a
        /// grid with Dimensions 40 by 30 leads to SetGridSize(40, 30, gameworld).
        /// </summary>
        private void CreateFieldOfViewVisualization(IMissionInstance missionInstance, IUnityCameraController cameraController)
        {
            if (missionInstance.Level.WholeMapVisible)
            {
                return;
            }

            IFieldOfViewRenderer fieldOfViewRenderer = cameraController.FieldOfViewRenderer;
            if (fieldOfViewRenderer == null)
            {
                Logger.Default.Info("Couldn't enable FogOfWar because no field of view renderer is active");
                return;
            }

            IRuntimeGrid grid = missionInstance.GameworldInstance.RuntimeGrid;
            var dimensions = grid.Dimensions;
            fieldOfViewRenderer.SetGridSize(dimensions.X, dimensions.Y, missionInstance.GameworldInstance);
            var ownFov = new OwnFieldOfViewVisualization(grid, new UnityFoVPlaceholderFactory(fieldOfViewRenderer));
            missionInstance.FieldOfViewVisualizations.Add(ownFov);
        }

        /// <summary>
        /// On the world map, skill targets are drawn from the registry's visual entities, while
        /// movement range uses a null visualization.
        /// </summary>
        private static ISelectionVisualization CreateWorldMapSelectionVisualization(IVisualEntityRegistry visualEntityRegistry,
            IActiveEntity activeEntity)
        {
            var skillTargetVisualization = new WorldMapAvailableSkillTargetVisualization(visualEntityRegistry);
            var movementRange = new MovementRangeNullVisualization();
            return new SelectionVisualization(skillTargetVisualization, movementRange, activeEntity);
        }

        /// <summary>
        /// This is the mirror of the world-map version: movement range is drawn, and available
        /// skill targets use a null visualization.
        /// </summary>
        private static ISelectionVisualization CreateSelectionVisualization(IGameworldInstance gameworld, IActiveEntity activeEntity)
        {
            MovementRangeVisualization movementRange = CreateMovementRangeVisualization(gameworld, activeEntity);
            return new SelectionVisualization(new AvailableSkillTargetNullVisualization(), movementRange, activeEntity);
        }

        /// <summary>
        /// Both combined outline visualizers go into one outline part. That part is the only entry
        /// of the returned visualization, which also gets the entity system and the active entity.
        /// </summary>
        private static MovementRangeVisualization CreateMovementRangeVisualization(
            IGameworldInstance gameworldInstance, IActiveEntity activeEntity)
        {
            // Square edges combine a thin line, height offset 0.2 and radius 0.015, with cross
            // markers at the same height.
            var squareOutlineVisualizer = new CombinedOutlineVisualizer(new IOutlineVisualizer[]
            {
                new MeshOutlineVisualizer(activeEntity, gameworldInstance.RuntimeGrid, "Prefabs\\Map\\LineRenderer", "UI\\Materials\\HUD2",
                    heightOffset: 0.2f, radius: 0.015f),
                new CrossOutlineVisualizer(gameworldInstance.RuntimeGrid,"Prefabs\\Map\\MapCross", height: 0.2f)
            });

            // Diagonal edges use a single wider line, radius 0.15, with no height offset.
            var diagonalOutlineVisualizer = new CombinedOutlineVisualizer(new IOutlineVisualizer[]
            {
                new MeshOutlineVisualizer(activeEntity, gameworldInstance.RuntimeGrid, "Prefabs\\Map\\LineRenderer", "UI\\Materials\\HUD2",
                    heightOffset: 0f, radius: 0.15f),
            });

            var targetAreaOutline = new MovementRangeOutlineVisualizationPart(squareOutlineVisualizer, diagonalOutlineVisualizer);
            return new MovementRangeVisualization(gameworldInstance.MetaSystemsContext.EntitySystem, activeEntity,
                new IMovementRangeVisualizationPart[] {targetAreaOutline});
        }

        /// <summary>
        /// Combines three controllers: grid-cell highlighting from ten position highlighters,
        /// mouse-over highlighting from four entity highlighters, and cover highlighting. Every
        /// highlighter here that takes a prefab factory receives the same one, created with the
        /// name Highlighting.
        /// </summary>
        private IHighlightingController CreateGameHighlightingController(IGameworldInstance gameworldInstance,
            IPointerTracker pointerObserver, IActiveEntity activeEntity, IUnityCameraController cameraController,
            ISelectedEntity activeTarget, IUpdateDispatcher updateDispatcher)
        {
            // Holds one color per outline case. It is shared by the grid-object tile highlighter
            // and the entity outline highlighter, so both use the same colors.
            var colorScheme = new Dictionary<VisualEntityOutlineCase, Color>
            {
                [VisualEntityOutlineCase.Ally] = ColorManager.Get(ColorManager.Scheme.OutlineAlly),
                [VisualEntityOutlineCase.Enemy] = ColorManager.Get(ColorManager.Scheme.OutlineEnemy),
                [VisualEntityOutlineCase.InteractiveObjects] = ColorManager.Get(ColorManager.Scheme.OutlineInteractiveObjectSelect),
                [VisualEntityOutlineCase.Default] = ColorManager.Get(ColorManager.Scheme.OutlineDefault),
            };

            // Read from the environment entity and given to the same two highlighters that receive
            // the color scheme.
            var teamInfo = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            var prefabFactory = new PrefabFactory("Highlighting");
            var validSkillTiles = new ValidSkillTileHighlighter(prefabFactory, activeEntity);
            var targetPositionSkill = new TargetPositionSkillHighlighter(prefabFactory, activeEntity);
            var sphereSkillTiles = new SphereTileHighlighter(prefabFactory, activeEntity, mVisualEntityRegistry, updateDispatcher);
            var trajectory = new TrajectoryHighlighter(prefabFactory, activeEntity);
            var groundProjectors = new GroundAreaProjectorHighlighter(prefabFactory, activeEntity, mVisualEntityRegistry, updateDispatcher);
            var pathToTarget = new PathHighlighter(prefabFactory, activeEntity, gameworldInstance, mVisualEntityRegistry);
            var gridObjectTiles = new WorldObjectTileHighlighter(activeEntity, mVisualEntityRegistry, colorScheme, teamInfo);
            var areaWaveProjector = new AreaWaveProjectorHighlighter(prefabFactory, activeEntity, updateDispatcher);
            var noiseWave = new NoiseWaveHighlighter(prefabFactory, activeEntity, updateDispatcher, gameworldInstance, mVisualEntityRegistry);
            var noiseHighlighter = new NoiseHighlighter(activeEntity, mVisualEntityRegistry, gameworldInstance);
            var gridCellController = new GridCellHighlightingController(
                gameworldInstance.RuntimeGrid, pointerObserver, activeEntity,
                new IPositionHighlighter[]
                {
                    validSkillTiles, sphereSkillTiles, trajectory, pathToTarget,
                    gridObjectTiles, noiseHighlighter, groundProjectors, areaWaveProjector, noiseWave, targetPositionSkill,
                });

            var outlineHighlighter = new VisualEntityOutlineHighlighter(mVisualEntityRegistry, activeEntity,
                colorScheme, teamInfo);
            var aimLineHighlighter = new AimLineHighlighter(prefabFactory, activeEntity, updateDispatcher);
            var targetHitZoneHighlighter = new TargetHitZoneHighlighter(activeEntity, gameworldInstance);
            var viewConeHighlighter = new ViewConeHighlighter(prefabFactory, gameworldInstance);
            var mouseOverEntityController = new MouseOverHighlightingController(activeEntity, pointerObserver,
                new IEntityHighlighter[]
                {
                    outlineHighlighter,
                    aimLineHighlighter,
                    targetHitZoneHighlighter,
                    viewConeHighlighter,
                });

            var coverPrefabHighlighter = new PrefabCoverHighlighter(prefabFactory, gameworldInstance.RuntimeGrid, gameworldInstance.CoverSystem,
                gameworldInstance.ConcealmentSystem);
            var coverHighlightingController = new CoverHighlightingController(pointerObserver, activeEntity,
                gameworldInstance.RuntimeGrid, coverPrefabHighlighter, gameworldInstance.MetaSystemsContext.EntitySystem);

            // These five highlighters are registered for updates, and each also got the dispatcher
            // in its constructor. The other highlighters are not registered here.
            updateDispatcher.Register(sphereSkillTiles);
            updateDispatcher.Register(groundProjectors);
            updateDispatcher.Register(areaWaveProjector);
            updateDispatcher.Register(noiseWave);
            updateDispatcher.Register(aimLineHighlighter);
            return new CombiningHighlightingController(new IHighlightingController[] {gridCellController,
                mouseOverEntityController,
                coverHighlightingController});
        }

        /// <summary>
        /// World-map highlighting is mouse-over only: one target-entity highlighter with four
        /// scheme colors, and a null outline visualizer in the aim-line slot. The single controller
        /// is still wrapped in a CombiningHighlightingController, just as the battle variant's
        /// controllers are.
        /// </summary>
        private IHighlightingController CreateWorldMapHighlightingController(IPointerTracker pointerObserver,
            IActiveEntity activeEntity)
        {
            var enemyEntityColor = ColorManager.Get(ColorManager.Scheme.WorldMapEnemyEntity);
            var activeEntityColor = ColorManager.Get(ColorManager.Scheme.WorldMapActiveEntity);
            var friendEntityColor = ColorManager.Get(ColorManager.Scheme.WorldMapFriendEntity);
            var interactiveObjectColor = ColorManager.Get(ColorManager.Scheme.WorldMapInteractiveObject);

            var highlighter = new WorldMapTargetEntityHighlighter(mVisualEntityRegistry, activeEntity,
                enemyEntityColor, activeEntityColor, friendEntityColor, interactiveObjectColor);
            var aimLineHighlighter = new NullOutlineVisualizer();

            var mouseOverEntityController = new TargetEntityHighlightingController(mVisualEntityRegistry, pointerObserver, activeEntity,
                highlighter, aimLineHighlighter);

            return new CombiningHighlightingController(new IHighlightingController[] {
                mouseOverEntityController
            });
        }

        /// <summary>
        /// Chooses battle-context skills from gameworldInstance.LevelInformations.IsWorldMap, not
        /// from the caller's flag: a null implementation on the world map and the real one
        /// otherwise. The selected item skill gets its own evaluator, which also takes the
        /// detection system, and is linked to the active skill.
        /// </summary>
        private ActiveEntity CreateActiveEntity(IGameworldInstance gameworldInstance, int playerId)
        {
            IUpdateableActiveBattleContextSkills activeBattleContextSkills;
            if (gameworldInstance.LevelInformations.IsWorldMap)
            {
                activeBattleContextSkills = new NullActiveBattleContextSkills();
            }
            else
            {
                activeBattleContextSkills = new ActiveBattleContextSkills(gameworldInstance);
            }

            var activeSkill = new ActiveSkill(new TargetEvaluator(gameworldInstance.MetaSystemsContext.EntitySystem, mVisualEntityRegistry,
                    gameworldInstance.ActivityDryRunner, gameworldInstance.StaticData),
                gameworldInstance);
            var selectedItemSkill = new SelectedItemSkill(
                new TargetEvaluatorSelectedItem(gameworldInstance.MetaSystemsContext.EntitySystem, mVisualEntityRegistry,
                    gameworldInstance.ActivityDryRunner, gameworldInstance.StaticData, gameworldInstance.DetectionSystem),
                gameworldInstance, activeSkill);
            var activeEntity = new ActiveEntity(activeSkill, selectedItemSkill, activeBattleContextSkills,
                gameworldInstance.ReachableRangesCalculator, playerId, gameworldInstance.ActivityDryRunner, gameworldInstance.ActionSystem, gameworldInstance.SkillSystem);
            return activeEntity;
        }
    }
}
