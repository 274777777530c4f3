/*
 * Turns an agent movement event into a visualization item. It resolves the moving entity's visual
 * entity and, when the path is non-empty and the entity has JAN movement controls, hands the path,
 * controls, timeline, scene systems and owned entities to JANMoveCharacterVisualizationGenerator
 * and returns what it generates.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;

namespace RENSAREN.Client.Visualization.Storyboards {
    using ITimelineController = RENSAREN.Client.Visualization.Campaign.ITimelineController;
    public class MoveCharacterStoryboardFactory {
        private readonly IGameObstacleThresholds mObstacleThresholds;
        private readonly DebugVisualizationFlags mDebugVisualizationFlags;
        private readonly IScene mScene;
        private readonly ITimelineController mTimelineController;
        private readonly IVisualizationItemFactoryProvider mVisualizationItemFactoryProvider;

        public MoveCharacterStoryboardFactory(IScene scene, IVisualizationItemFactoryProvider visualizationItemFactoryProvider, ITimelineController timelineController, IGameObstacleThresholds obstacleThresholds, DebugVisualizationFlags debugVisualizationFlags) {
            mScene = scene;
            mTimelineController = timelineController;
            mVisualizationItemFactoryProvider = visualizationItemFactoryProvider;
            mObstacleThresholds = obstacleThresholds;
            mDebugVisualizationFlags = debugVisualizationFlags;
        }
        
        public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization.IVisualizationItem CreateMovementVisualization(AgentMovementVisualizationEvent @event) {
            var visualEntity = mScene.VisualEntityRegistry.Get<IVisualEntity>(@event.Entity.Id);
            // A new HashSet is filled from the scene's owned entities, so the generator gets its
            // own set for membership checks.
            var ownedEntities = new System.Collections.Generic.HashSet<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity>(mScene.OwnedEntites);
            var evaluatedPath = @event.EvaluatedPath;
            // Both conditions must hold. An empty evaluated path, or movement controls of another
            // type, skips generation entirely.
            if (!evaluatedPath.IsEmpty && visualEntity.CharacterController.MovementControls is IJanCharacterMovementControls) {
                // The item factory comes from the provider at call time rather than being stored,
                // and the event's crouch flag and the debug flags are passed straight through.
                var jMgen =
                    new JANMoveCharacterVisualizationGenerator(
                        mScene.VisualDetectionSystem,
                        evaluatedPath,
                        visualEntity.CharacterController.MovementControls as IJanCharacterMovementControls,
                        mTimelineController,
                        mScene.VisualizationObserver,
                        mObstacleThresholds,
                        @event.Entity,
                        ownedEntities,
                        mVisualizationItemFactoryProvider.VisualizationItemFactory, 
                        @event.UpdateCrouched,
                        mDebugVisualizationFlags);
                return jMgen.Generate();
            }
            // Callers must handle null, which means there is no movement visualization for this
            // event.
            return null;
        }
    }
}
