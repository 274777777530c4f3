using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Visualization.Storyboards;

namespace RENSAREN.Client.Visualization.Campaign
{
    /// <summary>
    /// Builds the visualization sequence played when a team's turn starts in a campaign mission (the
    /// online client's factory of the same name stands in RENSAREN.Client.Visualization.Storyboards).
    /// </summary>
    public class StartAgentTurnStoryboardFactory : AnAgentTurnStoryboardFactory
    {
        private readonly DetectionUpdateStoryBoardFactory mDetectionUpdateStoryBoardFactory;

        public StartAgentTurnStoryboardFactory(IScene scene, DetectionUpdateStoryBoardFactory detectionUpdateStoryBoardFactory)
            : base(scene)
        {
            mDetectionUpdateStoryBoardFactory = detectionUpdateStoryBoardFactory;
        }

        public IVisualizationItem CreateStoryboard(StartTurnEvent @event)
        {
            // After the mission has ended, no storyboard is built and null is returned.
            if (Scene.MissionHasEnded)
            {
                return null;
            }

            // The team becomes the selection's active team as a new round, its detection updates
            // play, and the UI, disabled until a turn starts, is enabled as the last step.
            return new VisualizationQueue(nameof(StartAgentTurnStoryboardFactory))
                .ThenDo(() => VisualizationStart(@event))
                .Then(mDetectionUpdateStoryBoardFactory.CreateStoryboard(@event.PerceptionUpdates))
                .ThenDo(() => Scene.MissionViewModel.SetUIDisabled(false));
        }
    }
}
