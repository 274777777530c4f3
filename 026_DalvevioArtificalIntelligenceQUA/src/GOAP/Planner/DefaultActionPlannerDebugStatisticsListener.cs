/*
 * Tallies the events that ActionPlanner.Solve reports while it searches. Each node event adds one
 * to its counter, and nothing resets the counters, so figures belong to one search only if the
 * instance is fresh. FinalPathLength is overwritten with each call, and PartialPath is only ever
 * set to true.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
    public class DefaultActionPlannerDebugStatisticsListener : IActionPlannerDebugStatisticsListener {
        public bool PartialPath { get; private set; }
        public int ExpandedNodes { get; private set; }
        public int AddedNodes { get; private set; }
        public int ClosedNodes { get; private set; }
        public int PathLengthLimitExceeded { get; private set; }
        public int FinalPathLength { get; private set; }
        /// <summary>
        /// Unlike the other counters, this one has a public setter, so outside code can also change
        /// it.
        /// </summary>
        public int RejectedNodes { get; set; }

        public void NodeExpanded(ActionPlanner.LinkedAction opened) {
            ExpandedNodes++;
        }

        public void NodeAdded(ActionPlanner.LinkedAction added) {
            AddedNodes++;
        }

        public void NodeClosed(ActionPlanner.LinkedAction closed) {
            ClosedNodes++;
        }

        public void NodeRejected(ActionPlanner.LinkedAction rejected) {
            RejectedNodes++;
        }

        public void PathLimitExceeded() {
            PathLengthLimitExceeded++;
        }

        public void SetFinalPathLength(int finalPathLength) {
            FinalPathLength = finalPathLength;
        }

        public void SetPathPartial() {
            PartialPath = true;
        }
    }
}
