namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner
{
    /// <summary>
    /// An action planner debug statistics listener
    /// </summary>
    public interface IActionPlannerDebugStatisticsListener
    {
        /// <summary>
        /// Called when a node gets expanded
        /// </summary>
        /// <param name="opened"></param>
        void NodeExpanded(ActionPlanner.LinkedAction opened);
        /// <summary>
        /// Called when a node gets added
        /// </summary>
        /// <param name="added"></param>
        void NodeAdded(ActionPlanner.LinkedAction added);
        /// <summary>
        /// Called when a node gets closed
        /// </summary>
        /// <param name="closed"></param>
        void NodeClosed(ActionPlanner.LinkedAction closed);
        /// <summary>
        /// Called when a node gets rejected
        /// </summary>
        /// <param name="rejected"></param>
        void NodeRejected(ActionPlanner.LinkedAction rejected);
        /// <summary>
        /// Called when the path length was exceeded for a node
        /// </summary>
        void PathLimitExceeded();
        /// <summary>
        /// Sets the final path length
        /// </summary>
        /// <param name="finalPathLength"></param>
        void SetFinalPathLength(int finalPathLength);
        /// <summary>
        /// Called when a path is partial
        /// </summary>
        void SetPathPartial();
    }
}
