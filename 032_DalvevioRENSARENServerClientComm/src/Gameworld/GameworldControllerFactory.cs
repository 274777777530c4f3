/*
 * Builds the runtime for one match. Create makes sure the entity system has a stage named after
 * the level, then reuses or creates the environment entity with ID 0 and fills it with team,
 * player and trigger-script data. It stores the number of distinct human players as a status value
 * and asks a per-level factory for a GameworldInstance. It then wires a simulation and a
 * GameworldController into that instance, each holding a reference back to it.
 * GameworldInstanceFactory.Setup, the override given to its base class, builds the map, sight,
 * pathfinding, detection and combat systems over one shared DynamicGrid. It stores them on the
 * instance and registers them for events.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;
    using System.Linq;
    using CommandProcessing;
    using Entities;
    using GameLogic.Systems;
    using Matchmaking;
    using RandomNumbers;
    using StaticGameData;
    using IStaticData = StaticGameData.IStaticData;

    public class GameworldControllerFactory : IGameworldControllerFactory
    {
        /// <summary>
        /// The order of steps follows the data each call needs. The environment entity and its
        /// status value exist before CreateGameworldInstance receives that entity. The instance
        /// exists before CreateSimulation takes it. The controller is built last, from both the
        /// instance and the simulation.
        /// </summary>
        public IGameworldController Create(
            MatchConfiguration matchConfiguration, IStaticData staticData, IGameworldFactoryManager gameworldFactoryManager, 
            ISimulationFactory simulationFactory, IEntityFactory entityFactory, MetaSystemsContext metaSystemsContext,
            ILevelData levelData, IRandomNumberGenerator randomNumberGenerator)
        {
                     
            EntitySystem entitySystem = metaSystemsContext.EntitySystem;
            // A stage is pushed only when none with the level's name exists, so repeated calls for
            // the same level reuse it instead of stacking duplicates.
            if (!entitySystem.HasStage(levelData.Name))
            {
                entitySystem.PushStage(levelData.Name);
            }

            // Setup the environment entity
            Entity environmentEntity = SetupEnvironmentEntity(entitySystem, levelData, staticData, matchConfiguration);
            // This runs against the environment entity before the gameworld instance is created,
            // so the value is already set when the instance factory sees the entity.
            SetHumanPlayersStatusValue(metaSystemsContext.StatusValueSystem, matchConfiguration, environmentEntity);

            // Register entities and create the current active gameworld
            IGameworldInstanceFactory gameworldFactory = gameworldFactoryManager.CreateFactory(levelData, staticData);
            GameworldInstance gameworldInstance = gameworldFactory.CreateGameworldInstance(
                metaSystemsContext, levelData, 
                randomNumberGenerator, entityFactory, 
                environmentEntity);

            // Player IDs come from the match configuration, not from entities in the world, so
            // they include every configured player whether or not an entity was spawned for them.
            var playerIDs = GetAllPlayerIds(matchConfiguration);

            // Create a command processing queue
            ISimulation simulation = simulationFactory.CreateSimulation(gameworldInstance, levelData, randomNumberGenerator);

            // The simulation is assigned here rather than passed in, because CreateSimulation
            // itself needs the finished instance; afterwards each holds the other.
            gameworldInstance.Simulation = simulation;

            var newController = new GameworldController(gameworldInstance, simulation, playerIDs);
            // The instance receives its own controller as ActivePlayers, closing the reference
            // cycle between controller and instance.
            gameworldInstance.ActivePlayers = newController;
            return newController;
        }

        /// <summary>
        /// The HashSet drops a player listed under more than one team. For example, teams holding
        /// IDs {1, 2} and {2, 3} yield 1, 2 and 3 once each. The result is copied to an array, its
        /// order is not defined by HashSet, and a configuration with no players gives an empty
        /// array.
        /// </summary>
        static IEnumerable<int> GetAllPlayerIds(MatchConfiguration matchConfiguration)
        {
            HashSet<int> playerIDs = new HashSet<int>();
            foreach (IPlayer player in matchConfiguration.Teams.SelectMany(team => team.Players))
            {
                playerIDs.Add(player.ID);
            }

            return playerIDs.ToArray();
        }

        /// <summary>
        /// ID 0 is the environment entity. An already registered one is reused, and only when none
        /// exists is it created and registered from the Gameworld template. Team setup, the loot
        /// team, the PlayerInfoComponent and trigger scripts are applied on every call, including
        /// to a reused entity.
        /// </summary>
        static Entity SetupEnvironmentEntity(EntitySystem entitySystem, ILevelData levelData, IStaticData staticData, MatchConfiguration matchConfiguration)
        {
            Entity environmentEntity;
            if (!entitySystem.TryGet(0, out environmentEntity))
            {
                environmentEntity = new Entity(0);

                // Instantiate returns object, so the cast on the next line throws
                // InvalidCastException if the Gameworld definition does not produce an
                // EntityTemplate. A missing key in EntityDefinitions throws from the indexer.
                object templateObject = staticData.GameData.EntityDefinitions[GameLogicIDs.TemplateIdentifiers.Gameworld].Instantiate();

                entitySystem.Register(environmentEntity, (Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityTemplate)templateObject);
            }

            // GetComponent relies on the Gameworld template, or an earlier registration, having
            // given the entity a TeamInfoComponent.
            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent teamInfoComponent = environmentEntity.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent>();
            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent.SetupTeams(teamInfoComponent, matchConfiguration, levelData.TeamDefinitions);
            
            // The loot team is added after the teams from the match configuration and the level's
            // team definitions have been set up.
            teamInfoComponent.AddLootTeam();

            entitySystem.AddComponent(environmentEntity, new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.PlayerInfoComponent(matchConfiguration));

            // A level without trigger scripts leaves TriggerScriptDefinitions null, and the loop
            // is then skipped. Otherwise each definition is attached to the environment entity as
            // a component.
            if (levelData.TriggerScriptDefinitions != null)
            {
                foreach (Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.TriggerScriptDefinition triggerScriptDefinition in levelData.TriggerScriptDefinitions)
                {
                    entitySystem.AddComponent(environmentEntity, triggerScriptDefinition);
                }
            }

            return environmentEntity;
        }


        static void SetHumanPlayersStatusValue(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.IStatusValueSystem statusValueSystem, MatchConfiguration matchConfiguration, Entity environmentEntity)
        {
            // Each player is counted once, even if more than one team lists them, as in
            // GetAllPlayerIds.
            int numberOfHumans = matchConfiguration.Teams.SelectMany(team => team.Players, (team, player) => new {team, player})
                .Where(a => a.player is HumanPlayer)
                .Select(a => a.player.ID)
                .Distinct()
                .Count();

            global::RENSAREN.Core.Compatibility.Logging.Logger.Debug.Info("Setting number of distinct Human players to {0}", numberOfHumans);
            // Example: team A lists human 5 and a non-human 9, and team B lists humans 5 and 7.
            // The query finds three human entries with distinct IDs 5 and 7, so it writes 2 to the
            // HumanPlayers status value of the environment entity.
            statusValueSystem.SetModifiedValue(environmentEntity, GameLogicIDs.GameworldStatusValues.HumanPlayers, numberOfHumans);
        }
    }

    /// <summary>
    /// Supplies the level-specific system setup for a GameworldInstance; static data is passed on
    /// to the base class.
    /// </summary>
    public class GameworldInstanceFactory : AGameworldInstanceFactory
    {
        public GameworldInstanceFactory(IStaticData staticData) : base(staticData)
        {
        }

        /// <summary>
        /// Objects are built in dependency order. The grid comes first, then the evaluators that
        /// read it, then the systems that take those evaluators. Next the instance's properties are
        /// assigned, systems are added, and event interests are registered last.
        /// </summary>
        protected override void Setup(GameworldInstance gameworldInstance, ILevelData levelData, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers.IRandomNumberGenerator randomNumberGenerator)
        {
            // Every map-aware object below gets this same DynamicGrid, so a change made through it
            // is seen by all of them. It is also registered for events further down.
            var runtimeGrid = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.DynamicGrid(levelData.Grid);
            // This evaluator is shared by line of sight and concealment. The cover evaluator below
            // builds its own separate SideStepEvaluator over the same grid.
            var sideStepEvaluator = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.SideStepEvaluator(runtimeGrid);
            var lineOfSightEvaluator = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSightEvaluatorHeight(
                new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Bresenham(runtimeGrid, float.MaxValue),
                sideStepEvaluator,
                runtimeGrid,
                new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.ConeEvaluator());

            var tileOccupationSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.TileOccupationSystem(gameworldInstance);
            var noiseSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise.NoiseSystem(gameworldInstance);
            var tileTriggerController = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange.TileTriggerController(gameworldInstance);
            // The trigger controller is filled from the level before the PathEvaluator receives it
            // and before it is registered for events.
            tileTriggerController.InitalizeFrom(levelData);
            var aoeSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect.AreaOfEffectSystem(gameworldInstance, randomNumberGenerator);
            var lightSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect.LightAreaSystem(gameworldInstance);
            var overwatchSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Overwatch.OverwatchSystem(gameworldInstance);

            var pathfindingUtilities = new Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.PathfindingUtilities();

            // The environment entity must already carry a TeamInfoComponent. Concealment and
            // detection keep this reference.
            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent teamInfo = gameworldInstance.EnvironmentEntity.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent>();

            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem entitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;

            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback.IVisualizationPublisher visualizationPublisher = gameworldInstance.VisualizationPublisher;

            var pathFinder = new Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.Pathfinder(runtimeGrid, pathfindingUtilities);
            var coverEvaluator = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover.CoverEvaluator(runtimeGrid, new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.SideStepEvaluator(runtimeGrid));


            // The area calculator's ReachablePositionsCalculator uses AreaOfEffectUtilities, while
            // the one inside the ranges calculator below uses the shared pathfindingUtilities.
            // These are two independent calculators over the same grid.
            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection.AreaCalculator areaCalculator = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection.AreaCalculator(new Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.ReachablePositionsCalculator(runtimeGrid, new Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.AreaOfEffectUtilities()));
                
            // Concealment is built before cover and detection because both take it as a
            // dependency.
            var concealmentSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.ConcealmentSystem(lineOfSightEvaluator, runtimeGrid, sideStepEvaluator, teamInfo, gameworldInstance);            
            var coverSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.CoverSystem(runtimeGrid, entitySystem, concealmentSystem);
            var detectionSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.DetectionSystem(entitySystem, lineOfSightEvaluator, gameworldInstance, concealmentSystem, teamInfo);
            var carryBodySystem = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.CarryBodySystem(gameworldInstance);
            var beingAttackedSystem = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.BeingAttackedSystem(gameworldInstance, randomNumberGenerator);

            // PathEvaluator needs detection, concealment and the trigger controller, so it comes
            // after them. It is not stored on the instance and is reached only through
            // LocomotionSystem and its event registration below.
            var pathEvaluator = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.PathEvaluator(runtimeGrid, detectionSystem, concealmentSystem, visualizationPublisher, new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.MovementCostSubtractor(gameworldInstance), tileTriggerController, gameworldInstance, gameworldInstance.ActivitySystem);
            var locomotionSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.LocomotionSystem(pathEvaluator, pathFinder, gameworldInstance, pathfindingUtilities);
            // Reachable ranges are computed through the locomotion system and wrapped in a caching
            // calculator.
            var rangesCalculator = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.CachedReachabilityCalculator(new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.ReachableRangesCalculator(locomotionSystem, new Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.ReachablePositionsCalculator(runtimeGrid, pathfindingUtilities)));

            var fieldOfView = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView.CircularFieldOfViewSystem(runtimeGrid, entitySystem);
           
            var remainingHostilesSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat.RemainingHostilesSystem(gameworldInstance);
            var retaliationSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat.RetaliationSystem(gameworldInstance, randomNumberGenerator);
            var strokeSystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat.StrokeSystem(gameworldInstance.ActivitySystem);
            var sideSteppingSystem = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.SideSteppingSystem(gameworldInstance);
            var standupSystem = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.StandupSystem(gameworldInstance);

            // These assignments happen only after every constructor above has run. While those
            // constructors received gameworldInstance, none of these properties yet held the new
            // objects.
            gameworldInstance.PathFinder = pathFinder;
            gameworldInstance.RuntimeGrid = runtimeGrid;
            gameworldInstance.LineOfSightEvaluator = lineOfSightEvaluator;
            gameworldInstance.CoverEvaluator = coverEvaluator;
            gameworldInstance.AreaCalculator = areaCalculator;
            gameworldInstance.ConcealmentSystem = concealmentSystem;
            gameworldInstance.CoverSystem = coverSystem;
            gameworldInstance.DetectionSystem = detectionSystem;
            gameworldInstance.LocomotionSystem = locomotionSystem;
            gameworldInstance.ReachableRangesCalculator = rangesCalculator;
            gameworldInstance.FieldOfView = fieldOfView;
            gameworldInstance.TileOccupationSystem = tileOccupationSystem;
            gameworldInstance.NoiseSystem = noiseSystem;
            gameworldInstance.TileTriggerController = tileTriggerController;
            gameworldInstance.AreaOfEffectSystem = aoeSystem;
            gameworldInstance.LightAreaSystem = lightSystem;
            gameworldInstance.OverwatchSystem = overwatchSystem;

            // These seven systems are not exposed as instance properties. They are kept through
            // Add, and each is also registered for events below.
            gameworldInstance.Add(beingAttackedSystem);
            gameworldInstance.Add(carryBodySystem);
            gameworldInstance.Add(remainingHostilesSystem);
            gameworldInstance.Add(retaliationSystem);            
            gameworldInstance.Add(strokeSystem);
            gameworldInstance.Add(sideSteppingSystem);
            gameworldInstance.Add(standupSystem);

            // These calls read the properties assigned above, so they must follow those
            // assignments. PathFinder, LineOfSightEvaluator, CoverEvaluator, AreaCalculator,
            // CoverSystem, LocomotionSystem and ReachableRangesCalculator are stored on the
            // instance but not registered.
            gameworldInstance.AddEventInterest(gameworldInstance.TileTriggerController);
            gameworldInstance.AddEventInterest(gameworldInstance.FieldOfView);
            gameworldInstance.AddEventInterest(gameworldInstance.TileOccupationSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.NoiseSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.AreaOfEffectSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.LightAreaSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.OverwatchSystem);
            // The path evaluator is registered through its local variable because no instance
            // property holds it.
            gameworldInstance.AddEventInterest(pathEvaluator);
            gameworldInstance.AddEventInterest(gameworldInstance.RuntimeGrid);
            gameworldInstance.AddEventInterest(gameworldInstance.ConcealmentSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.DetectionSystem);
            gameworldInstance.AddEventInterest(beingAttackedSystem);
            gameworldInstance.AddEventInterest(carryBodySystem);
            gameworldInstance.AddEventInterest(remainingHostilesSystem);
            gameworldInstance.AddEventInterest(retaliationSystem);
            gameworldInstance.AddEventInterest(strokeSystem);
            gameworldInstance.AddEventInterest(sideSteppingSystem);
            gameworldInstance.AddEventInterest(standupSystem);
        }
    }
}
