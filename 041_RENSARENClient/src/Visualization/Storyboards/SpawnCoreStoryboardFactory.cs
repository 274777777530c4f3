/*
 * Builds the storyboard for a core spawning as a single visualization queue with three steps. The
 * first step sets the core's world position from the spawn event. The second plays the agent spawn
 * item for the core, and the third runs the items converted from the event's effect feedback.
 * Because the queue keeps this order, the core is placed before its spawn plays, and the feedback
 * follows the spawn.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class SpawnCoreStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IEffectFeedbackToVisualizationItemConverter mConverter;
        private readonly IUpdateDispatcher mUpdateDispatcher;

        public SpawnCoreStoryboardFactory(IScene scene, IEffectFeedbackToVisualizationItemConverter converter, IUpdateDispatcher updateDispatcher)
        {
            mScene = scene;
            mConverter = converter;
            mUpdateDispatcher = updateDispatcher;
        }

        /// <summary>
        /// The queue itself is returned as the storyboard item, and the caller executes it.
        /// </summary>
        public IVisualizationItem CreateStoryboard(IVisualCore core, CoreSpawnVisualizationEvent coreSpawnVisualizationEvent)
        {
            var queue = new VisualizationQueue()

                .ThenDo(() => core.WorldPosition = coreSpawnVisualizationEvent.WorldPosition)
                .Then(new SpawnAgentVisualizationItem(core))
                .ThenEffectFeedback(mScene, mConverter, coreSpawnVisualizationEvent.EffectFeedback);
            return queue;
        }
    }
}
