/*
 * Wraps a request to destroy the timeline container with a given Guid as a queueable visualization
 * item. The item forwards the id to ITimelineController.DestroyTimelineContainer when it executes.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using ITimelineController = RENSAREN.Client.Visualization.Campaign.ITimelineController;
    public class DestroyTimelineContainerVisualizationItem : AVisualizationItem
    {
        private readonly Guid mId;
        private readonly ITimelineController mTimelineController;

        public DestroyTimelineContainerVisualizationItem(ITimelineController timelineController, Guid id)
        {
            mTimelineController = timelineController;
            mId = id;
        }

        public override void Execute()
        {
            // The Guid is the same kind of key that ExecuteTimelineVisualizationItem passes to
            // CreateTimeline, so the container built there can be destroyed here.
            mTimelineController.DestroyTimelineContainer(mId);
        }
        
        public override string ToString()
        {
            return $"{nameof(DestroyTimelineContainerVisualizationItem)}(id: {mId})";
        }
    }
}
