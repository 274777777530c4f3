/*
 * Builds a PlannerReport from planner events. NodeExpanded starts a new entry, and added or
 * rejected nodes go into that entry until NodeClosed ends it; path events are ignored.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
	public class ReportPlannerDebugStatisticsListener : IActionPlannerDebugStatisticsListener {
		private readonly PlannerReport mReport = new PlannerReport();
		private PlannerReport.OpenedNode mCurrentNode;
		
		public void NodeExpanded(ActionPlanner.LinkedAction opened) {
			mCurrentNode = new PlannerReport.OpenedNode(opened);
			mReport.OpenedNodes.Add(mCurrentNode);
		}

		/// <summary>
		/// Needs an expanded node that is not yet closed; otherwise mCurrentNode is null and this
		/// throws NullReferenceException.
		/// </summary>
		public void NodeAdded(ActionPlanner.LinkedAction added) {
			mCurrentNode.Added.Add(added);
		}

		public void NodeClosed(ActionPlanner.LinkedAction closed) {
			mCurrentNode = null;
		}

		public void NodeRejected(ActionPlanner.LinkedAction rejected) {
			mCurrentNode.Rejected.Add(rejected);
		}

		public void PathLimitExceeded() {
		}

		public void SetFinalPathLength(int finalPathLength) {
		}

		public void SetPathPartial() {
		}

		/// <summary>
		/// Returns the live report, which keeps growing with later events.
		/// </summary>
		public PlannerReport GetReport() {
			return mReport;
		}
	}
}
