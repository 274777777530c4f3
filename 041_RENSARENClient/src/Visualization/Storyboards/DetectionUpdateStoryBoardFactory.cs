/*
 * Builds the storyboard for a perception result: first the visual detection system is updated with
 * the result's changes, then the result's own visualization is played. A null result gives no
 * storyboard.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class DetectionUpdateStoryBoardFactory
    {
        private readonly IScene mScene;

        public DetectionUpdateStoryBoardFactory(IScene scene)
        {
            mScene = scene;
        }

        public IVisualizationItem CreateStoryboard(PerceptionResult perceptionResult)
        {
            if (perceptionResult == null)
            {
                return null;
            }

            var queue = new VisualizationQueue(nameof(DetectionUpdateStoryBoardFactory));
            // The changes are applied before the visualization runs, so the visualization sees the
            // updated detection state.
            return queue.ThenDo(() => mScene.VisualDetectionSystem.Update(perceptionResult.Changes))
                .Then(perceptionResult.Visualization);
        }
    }
}
