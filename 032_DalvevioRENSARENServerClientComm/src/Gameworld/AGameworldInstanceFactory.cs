/*
 * Builds a fully wired GameworldInstance for one level from shared meta systems, level data, a
 * random number generator, an entity factory and an environment entity. CreateGameworldInstance
 * first fills the instance with core systems and a summary of the level. It then creates the
 * skill, activity, reaction, health, affliction, skill execution, inventory, trigger, status
 * effect and state change systems, most of them handed the instance itself, and registers them for
 * events. Construction order matters because later systems read earlier ones from the instance,
 * and the subclass hook Setup runs after all of that but before the area of interest controller
 * and entity service are created.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Linq;

    using global::RENSAREN.Core.Compatibility.Math;

    using Trigger;
    using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    using GameLogic.Systems;
    using Turnbased;

    /// <summary>
    /// Subclasses supply only Setup; the construction sequence in CreateGameworldInstance is fixed
    /// here and is not virtual.
    /// </summary>
    public abstract class AGameworldInstanceFactory : IGameworldInstanceFactory
    {
        /// <summary>
        /// Static game data given at construction; it becomes the instance's StaticData and
        /// supplies the activity definitions in InitializeActivitySystem.
        /// </summary>
        private readonly IStaticData mStaticData;

        protected AGameworldInstanceFactory(IStaticData staticData)
        {
            mStaticData = staticData;
        }

        /// <summary>
        /// The environment entity is shared by the instance, the mission outcome tracker, the
        /// battle objectives system and the area of interest controller, which reads its
        /// ITriggerPositionComponent.
        /// </summary>
        public GameworldInstance CreateGameworldInstance(MetaSystemsContext systemsContext,
                                                         ILevelData levelData,
                                                         IRandomNumberGenerator randomNumberGenerator,
                                                         IEntityFactory entityFactory,
                                                         Entity environmentEntity)
        {
            var entitySystem = systemsContext.EntitySystem;
            // Created empty here and stored on the instance; nothing in this method adds parts to
            // it.
            var gameworldPresentationSystem = new CompositeGameworldPresentationSystem();
            // Built from the context's entity and status value systems rather than from the
            // instance, so it can exist before the instance does.
            var actionSystem = new ActionSystem(entitySystem, systemsContext.StatusValueSystem);
            // Only spawn managers with a non-empty Id are summarized, and each summary's
            // CenterOfGravity comes from the positions of every spawn in all of that manager's
            // spawn groups, converted to IntVector2D first. The query ends in ToArray, so the
            // summaries are computed once here and not re-evaluated on each read.
            var gameworldInstance = new GameworldInstance
                                        {
                                            EnvironmentEntity = environmentEntity,
                                            ActionSystem = actionSystem,
                                            MetaSystemsContext = systemsContext,
                                            CooldownSystem = new CooldownSystem(entitySystem),
                                            GameworldPresentationSystem = gameworldPresentationSystem,
                                            MissionOutcomeTrackingSystem =
                                                new MissionOutcomeTrackingSystem(environmentEntity),
                                            StaticData = mStaticData,
                                            EntityFactory = entityFactory,
                                            LevelInformations = new LevelInformations
                                                                {
                                                                    Name = levelData.Name,
                                                                    IsWorldMap = levelData.IsWorldMap,
                                                                    DisallowAutosave = levelData.DisallowAutosave,
                                                                    IdentifiableSpawnManagers =
                                                                        levelData.SpawnManagerDefinitions.Where(
                                                                            definition =>
                                                                            !string.IsNullOrEmpty(definition.Id))
                                                                                 .Select(
                                                                                     definition =>
                                                                                     new LevelInformations.SpawnmanagerInfo
                                                                                         {
                                                                                             Id = definition.Id,
                                                                                             Tags = definition.Tags,
                                                                                             CenterOfGravity =
                                                                                                 definition.Spawns.SelectMany(
                                                                                                         g =>
                                                                                                         g.Spawns)
                                                                                                           .Select(
                                                                                                               p =>
                                                                                                               (IntVector2D)
                                                                                                               p.Position)
                                                                                                           .CenterOfGravity()
                                                                                         })
                                                                                 .ToArray()
                                                                }, 
                                            FovCalculator = new NullFieldOfViewCalculator()
                                        };

            // The dialogue system gets the level's named areas and registers Lua functions for
            // this instance while most of its systems are still unassigned; the following lines
            // fill them in.
            systemsContext.DialogueSystem.SetNamedAreas(levelData.NamedAreas);
            systemsContext.DialogueSystem.RegisterLuaFunctions(gameworldInstance);

            // SkillSystem must exist before InitializeActivitySystem, which reads it from the
            // instance and adds it as an activity listener; moving this line after that call would
            // hand over an unset property.
            gameworldInstance.SkillSystem = new SkillSystem(gameworldInstance);

            // Activity
            InitializeActivitySystem(randomNumberGenerator, gameworldInstance);

            // Copies the new ActivitySystem into the shared state system; this has to follow
            // InitializeActivitySystem, which is where the property is set.
            gameworldInstance.MetaSystemsContext.StateSystem.ActivitySystem = gameworldInstance.ActivitySystem;

            // Systems
            gameworldInstance.ReactionSystem = new ReactionSystem(entitySystem, gameworldInstance);
            // Health, affliction, skill execution and inventory systems all take the instance and
            // are created before the trigger system factory, which also receives the instance.
            gameworldInstance.HealthSystem = new HealthSystem(gameworldInstance);
            gameworldInstance.AfflictionSystem = new AfflictionSystem(gameworldInstance);
            gameworldInstance.SkillExecutionSystem = new SkillExecutionSystem(gameworldInstance);
            gameworldInstance.InventoryChangeSystem = new InventoryChangeSystem(gameworldInstance);

            
            // The trigger system is built from the level data and the random number generator; it
            // must exist before the area of interest controller, which is constructed with it.
            var triggerSystemFactory = new TriggerSystemFactory(gameworldInstance, levelData, randomNumberGenerator);
            gameworldInstance.TriggerSystem = triggerSystemFactory.CreateTriggerSystem();

            var statusEffectSystem = new StatusEffectSystem(entitySystem, gameworldInstance);
            gameworldInstance.StatusEffectSystem = statusEffectSystem;

            gameworldInstance.EntityFactory = entityFactory;

            // Takes the shared state system and the activity system, so it depends on
            // InitializeActivitySystem having already run.
            gameworldInstance.StateChangeSystem = new StateChangeSystem(gameworldInstance.MetaSystemsContext.StateSystem,
                                                                        gameworldInstance.ActivitySystem);

            // These four systems are passed to Add and registered for events below, unlike the
            // earlier ones, which are stored in dedicated properties.
            var battleObjectivesSystem = new BattleObjectivesSystem(gameworldInstance.EnvironmentEntity,
                                                                    levelData.BattleObjectives,
                                                                    gameworldInstance.MetaSystemsContext.EntitySystem);
            gameworldInstance.Add(battleObjectivesSystem);

            var weaponModsSystem = new WeaponModsSystem(gameworldInstance);
            gameworldInstance.Add(weaponModsSystem);

            var difficultySystem =
                new DifficultySystem(gameworldInstance.MetaSystemsContext.EntitySystem,
                                     gameworldInstance.MetaSystemsContext.StateSystem);
            gameworldInstance.Add(difficultySystem);

            var deathSystem = new DeathSystem(gameworldInstance);
            gameworldInstance.Add(deathSystem);

            // Every system created above is registered for events here, once all of them exist;
            // the spawn group tracker was already registered inside InitializeActivitySystem, and
            // the entity service is registered last.
            gameworldInstance.AddEventInterest(gameworldInstance.ReactionSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.StateChangeSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.StatusEffectSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.SkillSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.HealthSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.AfflictionSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.SkillExecutionSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.TriggerSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.ActionSystem);
            gameworldInstance.AddEventInterest(gameworldInstance.InventoryChangeSystem);
            gameworldInstance.AddEventInterest(battleObjectivesSystem);
            gameworldInstance.AddEventInterest(weaponModsSystem);
            gameworldInstance.AddEventInterest(difficultySystem);
            gameworldInstance.AddEventInterest(deathSystem);

            // Abstracted setup. This machinery has to be run before the AreaOfInterestController gets created
            Setup(gameworldInstance, levelData, randomNumberGenerator);


            // Built from the trigger system, the level data, the status value system and the
            // environment entity's ITriggerPositionComponent, all of which are in place by this
            // point.
            gameworldInstance.AreaOfInterestController = new AreaOfInterestController(gameworldInstance.TriggerSystem,
                                                                                      levelData,
                                                                                      gameworldInstance
                                                                                          .MetaSystemsContext.StatusValueSystem,
                                                                                      gameworldInstance
                                                                                          .EnvironmentEntity.GetComponent
                                                                                          <ITriggerPositionComponent>());

            // Created last, so it receives an instance on which every other system, including
            // whatever Setup assigned, is already set.
            gameworldInstance.EntityService = new EntityService(gameworldInstance);
            gameworldInstance.AddEventInterest(gameworldInstance.EntityService);

            return gameworldInstance;
        }

        /// <summary>
        /// Creates the visualization publisher, the spawn group tracker and the activity system and
        /// stores them on the instance; the same ActivitySystem object is exposed both as
        /// ActivitySystem and as ActivityDryRunner.
        /// </summary>
        private void InitializeActivitySystem(IRandomNumberGenerator randomNumberGenerator,
                                              GameworldInstance gameworldInstance)
        {
            var visualizationPublisher = new VisualizationPublisher();
            var spawnGroupStateChangeTracker = new SpawnGroupStateChangeTracker(gameworldInstance);
            // Activity definitions come from the global static data; the random number generator
            // is the same one later given to the trigger system factory and to Setup.
            var activitySystem = new ActivitySystem(mStaticData.Globals.Activities,
                                                    gameworldInstance.MetaSystemsContext.EntitySystem,
                                                    gameworldInstance,
                                                    randomNumberGenerator);
            // The after-skill trigger listener is added before the skill system, which is read
            // from the instance and so must already be assigned.
            activitySystem.AddActivityListener(new AfterSkillTriggerActivityListener(gameworldInstance));
            activitySystem.AddActivityListener(gameworldInstance.SkillSystem);
            // The tracker is registered for events here, before any of the systems registered in
            // CreateGameworldInstance.
            gameworldInstance.AddEventInterest(spawnGroupStateChangeTracker);

            gameworldInstance.VisualizationPublisher = visualizationPublisher;
            gameworldInstance.SpawnGroupTracker = spawnGroupStateChangeTracker;
            gameworldInstance.ActivitySystem = activitySystem;
            gameworldInstance.ActivityDryRunner = activitySystem;
        }

        /// <summary>
        /// Hook for subclasses; it runs with every system above created and registered, but before
        /// AreaOfInterestController and EntityService are assigned, so it must not rely on those
        /// two.
        /// </summary>
        protected abstract void Setup(GameworldInstance gameworldInstance, ILevelData levelData,
                                      IRandomNumberGenerator randomNumberGenerator);
    }

}
