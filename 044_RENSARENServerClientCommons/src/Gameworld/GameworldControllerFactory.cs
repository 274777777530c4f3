/*
 * Builds a complete gameworld simulation from the player infos and static data given at
 * construction, plus the per-match grid, random number generator, status effect dispatcher
 * factory, tile effects and match data passed to Create. Each Create call makes a fresh
 * EntitySystem and hands that single instance to nearly every system it builds, so they all share
 * one set of entities. Some objects need each other, so GameworldInstance and
 * DefaultCommandContext are created partly filled and completed once the GameworldController
 * exists. The completed command context is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.StatusEffects;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Gameworld.Spawning;
using RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.ServerClientCommons.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Factory class to create the <see cref="GameworldController"/> with all its dependencies.
    /// </summary>
    public class GameworldControllerFactory
    {
        /// <summary>
        /// Kept for every Create call and passed to the dry runner, the activity system, the player
        /// factory and the controller's setup.
        /// </summary>
        private readonly IPlayerInfoCollection mPlayerInfos;
        /// <summary>
        /// Supplies the activity list, agent data and globals used while wiring the controller.
        /// </summary>
        private readonly IStaticData mStaticData;

        /// <summary>
        /// Initializes a new instance of the <see cref="GameworldControllerFactory"/> class.
        /// </summary>
        /// <param name="playerInfos">The player infos.</param>
        /// <param name="staticData">The static data to be used in the gameworld.</param>
        public GameworldControllerFactory(
            IPlayerInfoCollection playerInfos,
            IStaticData staticData)
        {
            this.mPlayerInfos = playerInfos;
            this.mStaticData = staticData;
        }

        /// <summary>
        /// Creates the gameworld controller.
        /// </summary>
        /// <param name="gameGrid">The game grid.</param>
        /// <param name="xorShiftRandomNumberGenerator">The xor shift random number generator.</param>
        /// <param name="statusEffectDispatcherFactory">The status effect dispatcher factory.</param>
        /// <param name="initialTileEffects">The initial tile effects.</param>
        /// <param name="specificData">The match specific data.</param>
        public DefaultCommandContext Create(
            IGameGrid gameGrid,
            IRandomNumberGenerator xorShiftRandomNumberGenerator,
            IStatusEffectDispatcherFactory statusEffectDispatcherFactory,
            IEnumerable<TileEffectDefinition> initialTileEffects,
            IMatchSpecificData specificData)
        {
            // This one instance is passed to almost every system below, so they all work on the
            // same entities.
            var entitySystem = new EntitySystem();

            // The dynamic grid combines entity-derived cell information with the static game grid
            // supplied by the caller.
            var dynamicGridInformation = new DynamicGridInformation(entitySystem);
            var dynamicGrid = new DynamicGrid(dynamicGridInformation, gameGrid);

            // Map representation is built on the dynamic grid, so it reflects entity placement as
            // well as static terrain.
            var mapRepresentation = new MapRepresentationFactory(dynamicGrid)
                .Create(statusEffectDispatcherFactory);

            var gridCellAssigner =
                new AgentGridCellAssigner(dynamicGrid, entitySystem);
            // A single presentation system is shared by locomotion, the turn observer, the
            // gameworld instance and the simulation, so their feedback reaches one sink.
            var presentationSystem = new DefaultGameworldPresentationSystem();
            var triggerSystem = new TriggerSystem();
            var actionSystem = new ActionSystem(entitySystem);

            var pathEvaluator = new PathEvaluator(
                entitySystem,
                mapRepresentation,
                gridCellAssigner);

            var locomotionSystem = new LocomotionSystem(
                entitySystem,
                mapRepresentation,
                presentationSystem,
                pathEvaluator,
                actionSystem,
                triggerSystem,
                gridCellAssigner);
            var turnObserver = new TurnObserver(presentationSystem, entitySystem, triggerSystem);
            // Lets the action system react whenever the turn observer starts a turn.
            turnObserver.RegisterStartTurnListener(actionSystem);
            var spawnSystem = new SpawnSystem(
                mapRepresentation,
                triggerSystem,
                entitySystem,
                gridCellAssigner);
            // ActivitySystem, TriggerFactory, MissionEndSystem and ActivityDryRunner are left out
            // here and assigned below, because their construction needs this instance or the
            // controller built after it.
            var gameworldInstance = new GameworldInstance
                                    {
                                        TriggerSystem = triggerSystem,
                                        EntitySystem = entitySystem,
                                        SpawnSystem = spawnSystem,
                                        MapRepresentation = mapRepresentation,
                                        GameworldPresentationSystem = presentationSystem,
                                        LocomotionSystem = locomotionSystem,
                                        TurnObserver = turnObserver,
                                        AgentHealthObserver =
                                            new AgentHealthObserver(entitySystem, triggerSystem),
                                        ForcedMovementSimulator =
                                            new ForcedMovementSimulator(),
                                        ForcedMovementSimulationStrategyFactory =
                                            new ForceMovementSimulationStrategyFactory(entitySystem, dynamicGrid),
                                        ForcedMovementResultEvaluator =
                                            new ForcedMovementResultEvaluator(entitySystem, locomotionSystem),
                                        AreaOfEffectSimulator =
                                            new AreaOfEffectSimulator(entitySystem, dynamicGrid),
                                        AreaOfEffectEvaluator = new AreaOfEffectEvaluator(entitySystem),
                                        Randomity =
                                            new SeedableRandomity(xorShiftRandomNumberGenerator),
                                        ContainerOfIdentifiables =
                                            NullContainerOfIdentifiables<IFunction<Dalvevio.GameLogic.Parameters.Parameter>
                                            >.Instance,
                                        CoreAgentPowersController = new CoreAgentPowersController(entitySystem)
                                    };

            // Turn slots from the match data drive this evaluator, which the command processor and
            // the simulation share.
            var turnEvaluator = new AgentTurnEvaluator(specificData.GetTurnSlots());

            // Created empty so the command processor can hold it now; its GameworldController and
            // AgentFactory are assigned only after the controller is built.
            var commandContext = new DefaultCommandContext();
            var commandProcessor = new CommandProcessor(
                turnEvaluator,
                actionSystem,
                gameworldInstance,
                commandContext);

            // Needs the command processor, so it can only be created after it.
            var activityDryrunner = new ActivityDryrunner(mStaticData.Globals.Activities, entitySystem, gameworldInstance, mPlayerInfos, commandProcessor);

            var runtimePresentationData = new RuntimePresentationDataFactory(mStaticData, activityDryrunner);
            // The same feedback factory goes to the activity system and the controller, so both
            // produce feedback with the same runtime presentation data.
            var visualizationFeedbackFactory = new FeedbackFactory(entitySystem, runtimePresentationData);

            var activitySystem = new ActivitySystem(
                visualizationFeedbackFactory,
                mStaticData.Globals.Activities,
                entitySystem,
                gameworldInstance,
                mPlayerInfos);
            // Set after construction because ActivitySystem takes gameworldInstance as a
            // constructor argument.
            gameworldInstance.ActivitySystem = activitySystem;

            var playerFactory = new PlayerFactory(entitySystem);
            // Player objects are created in the shared entity system from the same player infos
            // and reused by the simulation, the controller and the mission end system.
            var players = playerFactory.CreatePlayers(mPlayerInfos);

            var commandSimulation = new Simulation(
                commandProcessor,
                turnEvaluator,
                turnObserver,
                presentationSystem,
                players,
                entitySystem,
                triggerSystem);

            var gameController = new GameworldController(
                gameworldInstance,
                players,
                commandSimulation,
                gridCellAssigner,
                visualizationFeedbackFactory,
                mStaticData.AgentData,
                initialTileEffects,
                mStaticData.Globals,
                specificData);
            // Completes the command context that the command processor received while it was still
            // empty.
            commandContext.GameworldController = gameController;
            // Built from the controller's AgentData, so this line must follow the controller's
            // creation.
            commandContext.AgentFactory = new CharacterAgentFactory(gameController.AgentData);

            var agentData = mStaticData.AgentData;
            // Reads commandContext.AgentFactory, so it has to come after that property is assigned
            // above.
            gameworldInstance.TriggerFactory =
                new TriggerFactory(
                    agentData,
                    gameController,
                    commandContext.AgentFactory,
                    gridCellAssigner);
            // Needs the finished controller and the player list, so it is created last among the
            // instance's systems.
            gameworldInstance.MissionEndSystem =
                CreateMissionEndSystem(players, gameController, entitySystem);
            gameworldInstance.ActivityDryRunner = activityDryrunner;
            // Callers receive the context rather than the controller; the controller is reachable
            // through its GameworldController property.
            return commandContext;
        }

        private static MissionEndSystem CreateMissionEndSystem(
            IEnumerable<Interfaces.Gameworld.Players.IPlayer> players,
            GameworldController gameworldController,
            EntitySystem entitySystem)
        {
            // Any stops at the first non-human player. For example, two humans and one AI give
            // true, while all-human lists and an empty list give false.
            bool hasAi = players.Any(p => !p.PlayerInfo.IsHumanPlayer);
            return new MissionEndSystem(gameworldController, entitySystem, hasAi);
        }
    }
}
