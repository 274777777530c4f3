/*
 * Builds the visual storyboard for each gameplay event the client receives. The constructor
 * creates one sub-factory per event kind and gives each only the services it needs. Most Create
 * methods therefore just forward their event to the matching sub-factory and return its item. Two
 * storyboards are put together here as VisualizationQueue chains instead: one for a trigger
 * timeslice and one for an agent despawn. The single converter and the single forced movement
 * configuration factory are shared objects, so every storyboard that uses them turns effect
 * feedback into visuals the same way.
 */
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Effects;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Visualization.Camera;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    /// <summary>
    /// The online client's one entry for storyboards: each event goes to the factory of its kind,
    /// all of them sharing the scene, the update dispatcher, the timeline factory and one effect
    /// feedback converter.
    /// </summary>
    public class StoryboardFactory : Interfaces.Visualization.Storyboards.IStoryboardFactory
    {
        /// <summary>
        /// Kept after construction only for the two storyboards built in this class. The
        /// sub-factories get the scene directly.
        /// </summary>
        private readonly IScene mScene;
        private readonly IVisualEntityFactory mVisualEntityFactory;
        /// <summary>
        /// One instance is passed to most sub-factories and to the timeslice storyboard, so any
        /// state it holds is shared by all of them.
        /// </summary>
        private readonly IEffectFeedbackToVisualizationItemConverter mConverter;
        /// <summary>
        /// Each sub-factory is created once in the constructor and reused for every event of its
        /// kind. Being readonly, none is ever replaced.
        /// </summary>
        private readonly SpawnTileStoryboardFactory mSpawnTileStoryboardFactory;
        private readonly SpawnCoreStoryboardFactory mSpawnCoreStoryboardFactory;
        private readonly SpawnCharacterStoryboardFactory mSpawnCharacterStoryboardFactory;
        private readonly InitiateSpawnStoryboardFactory mInitiateSpawnStoryboardFactory;
        private readonly MovementStoryboardFactory mMovementStoryboardFactory;
        private readonly StartAgentTurnStoryboardFactory mStartAgentTurnStoryboardFactory;
        private readonly EndAgentTurnStoryboardFactory mEndAgentTurnStoryboardFactory;
        private readonly ActiveSkillStoryboardFactory mActiveSkillStoryboardFactory;
        private readonly StartMissionStoryboardFactory mStartMissionStoryboardFactory;
        private readonly EndMissionStoryboardFactory mEndMissionStoryboardFactory;

        /// <summary>
        /// Movement follows the agent through the follow module; the effect feedback converter
        /// takes the same camera module as its concrete class.
        /// </summary>
        public StoryboardFactory(IScene scene, IFollowTargetModule followTargetModule, IMoveToTargetModule moveToTargetModule, IUpdateDispatcher updateDispatcher,
            IMissionEndScreenManager missionEndScreenManager, FollowTargetModule cameraFollowModule, IPresentationData presentationData, ITutorialSystem tutorialSystem,
            IVisualEntityFactory visualEntityFactory, IMissionUserInterfaceManager uiManager, IReactiveTutorialSystem reactiveTutorialSystem, TimelineFactory timelineFactory,
            IAchievementPopupController achievementPopupController)
        {
            mScene = scene;
            mVisualEntityFactory = visualEntityFactory;
            // Built from the scene's grid coordinate mapper and shared by the converter and the
            // active skill factory, so forced movement from skills and from effect feedback comes
            // from one configuration source.
            var forcedMovementConfigurationFactory = new ForcedMovementConfigurationFactory(scene.GridCoordinateMapper);
            // The converter must exist before the sub-factories below, since most of them take it.
            // It gets the camera follow module as the concrete FollowTargetModule, while the
            // sub-factories take camera modules through their interfaces.
            mConverter = new EffectFeedbackToVisualizationItemConverter(scene, updateDispatcher, cameraFollowModule, presentationData, tutorialSystem, timelineFactory, forcedMovementConfigurationFactory);

            // Tile spawns need only the scene: no converter, dispatcher or camera module.
            mSpawnTileStoryboardFactory = new SpawnTileStoryboardFactory(scene);
            mSpawnCoreStoryboardFactory = new SpawnCoreStoryboardFactory(scene, mConverter, updateDispatcher);
            mSpawnCharacterStoryboardFactory = new SpawnCharacterStoryboardFactory(scene, timelineFactory, mConverter, updateDispatcher);
            // Initiating a spawn drives the camera through the move-to-target module and needs
            // neither the converter nor the update dispatcher.
            mInitiateSpawnStoryboardFactory = new InitiateSpawnStoryboardFactory(scene, moveToTargetModule);
            mMovementStoryboardFactory = new MovementStoryboardFactory(scene, followTargetModule, updateDispatcher, mConverter, timelineFactory);
            // Starting a turn and using an active skill both move the camera with the
            // move-to-target module. Movement instead follows the agent with the follow module.
            mStartAgentTurnStoryboardFactory = new StartAgentTurnStoryboardFactory(scene, moveToTargetModule, mConverter, updateDispatcher, timelineFactory);
            mEndAgentTurnStoryboardFactory = new EndAgentTurnStoryboardFactory(scene, mConverter, updateDispatcher);
            mActiveSkillStoryboardFactory = new ActiveSkillStoryboardFactory(scene, moveToTargetModule, updateDispatcher, mConverter, timelineFactory, forcedMovementConfigurationFactory, tutorialSystem);
            // Mission start and end share the achievement popup controller. Together with the tile
            // and initiate spawn factories, they are the only sub-factories built without the
            // converter.
            mStartMissionStoryboardFactory = new StartMissionStoryboardFactory(scene, timelineFactory, updateDispatcher, reactiveTutorialSystem, achievementPopupController);
            mEndMissionStoryboardFactory = new EndMissionStoryboardFactory(scene, timelineFactory, missionEndScreenManager, uiManager, updateDispatcher, achievementPopupController);
        }

        public IVisualizationItem CreateSpawnTileStoryboard(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect)
        {
            return mSpawnTileStoryboardFactory.CreateStoryboard(position, tileEffect);
        }

        public IVisualizationItem CreateSpawnCoreStoryboard(IVisualCore core, CoreSpawnVisualizationEvent coreSpawnVisualizationEvent)
        {
            return mSpawnCoreStoryboardFactory.CreateStoryboard(core, coreSpawnVisualizationEvent);
        }

        public IVisualizationItem CreateSpawnCharacterStoryboard(IVisualAgent agent, CharacterSpawnVisualizationEvent perceptionUpdates)
        {
            return mSpawnCharacterStoryboardFactory.CreateStoryboard(agent, perceptionUpdates);
        }

        /// <summary>
        /// Uses the same sub-factory as CreateSpawnCharacterStoryboard but calls its initial-spawn
        /// method, so both kinds of character spawn share one set of services.
        /// </summary>
        public IVisualizationItem CreateInitialSpawnCharacterStoryboard(IVisualAgent agent, CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent)
        {
            return mSpawnCharacterStoryboardFactory.CreateInitialSpawnStoryboard(agent, agentSpawnVisualizationEvent);
        }

        public IVisualizationItem CreateInitiateSpawnStoryboard(CharacterSpawnCandidates spawnCandidates, IPredefinedCommands predefinedCommands)
        {
            return mInitiateSpawnStoryboardFactory.CreateStoryboard(spawnCandidates, predefinedCommands);
        }

        public IVisualizationItem CreateMovementStoryboard(AgentMovementVisualizationEvent path)
        {
            return mMovementStoryboardFactory.CreateStoryboard(path);
        }

        public IVisualizationItem CreateStartAgentTurnStoryboard(AgentSelectionVisualizationEvent agentSelectionVisualizationEvent)
        {
            return mStartAgentTurnStoryboardFactory.CreateStoryboard(agentSelectionVisualizationEvent);
        }

        public IVisualizationItem CreateEndAgentTurnStoryboard(AgentDeselectionVisualizationEvent agentDeselectionVisualizationEvent)
        {
            return mEndAgentTurnStoryboardFactory.CreateStoryboard(agentDeselectionVisualizationEvent);
        }

        public IVisualizationItem CreateActiveSkillStoryboard(ActivateSkillVisualizationEvent activeSkillVisualizationEvent)
        {
            return mActiveSkillStoryboardFactory.CreateStoryboard(activeSkillVisualizationEvent);
        }

        /// <summary>
        /// Takes no event, because everything the start storyboard needs came in through the
        /// constructor.
        /// </summary>
        public IVisualizationItem CreateStartMissionStoryboard()
        {
            return mStartMissionStoryboardFactory.CreateStoryboard();
        }

        public IVisualizationItem CreateEndMissionStoryboard(EndMissionVisualizationEvent feedback)
        {
            return mEndMissionStoryboardFactory.CreateStoryboard(feedback);
        }

        /// <summary>
        /// Trigger feedback has no activity of its own: its effects play on their targets in the
        /// order of the slice.
        /// </summary>
        public IVisualizationItem CreateTimesliceStoryboard(Timeslice timeslice)
        {
            // A new queue is made on every call, so storyboards for different timeslices share no
            // steps. The scene and the shared converter are handed to the extension that fills the
            // queue.
            return new VisualizationQueue().ThenTriggerFeedbacks(timeslice, mScene, mConverter);
        }

        /// <summary>
        /// The agent leaves the scene first, so despawn listeners still find it; its figure is then
        /// released in the entity factory's cache.
        /// </summary>
        public IVisualizationItem CreateDespawnAgentStoryboard(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent)
        {
            // Both steps are lambdas that read the event only when the queue runs them, not when
            // this method returns. The scene removes the entity by AgentID alone, while the entity
            // factory gets both PlayerID and AgentID.
            return new VisualizationQueue()
                .ThenDo(() => mScene.VisualEntityManager.RemoveEntity(agentDespawnVisualizationEvent.AgentID))
                .ThenDo(() => mVisualEntityFactory.DisableAgent(agentDespawnVisualizationEvent.PlayerID, agentDespawnVisualizationEvent.AgentID));
        }
    }
}
