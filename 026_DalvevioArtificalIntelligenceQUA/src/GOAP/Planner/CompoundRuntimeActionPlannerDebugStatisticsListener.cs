/*
 * Sums planner debug events over several solver runs and passes each event on to the listeners
 * added through AddDebugStatisticsListener. OnSolvingStarted increments SolverCount. Each node,
 * path-limit and final-length event adds to a running total and then recomputes an average by
 * dividing that total by SolverCount. Copy takes a snapshot of the counters and averages but not
 * of the child listeners.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
	public class CompoundRuntimeActionPlannerDebugStatisticsListener : IActionPlannerDebugStatisticsListener {
		/// <summary>
		/// Child listeners receive every event before the totals change; null entries are never
		/// added.
		/// </summary>
		private readonly List<IActionPlannerDebugStatisticsListener> mDebugStatisticsListeners =
			new List<IActionPlannerDebugStatisticsListener>();


		public CompoundRuntimeActionPlannerDebugStatisticsListener() {
			SolverCount = 0;
		}

		public int SolverCount { get; private set; }
		public int ExpandedNodes { get; private set; }
		public int AddedNodes { get; private set; }
		public int ClosedNodes { get; private set; }
		public int PathLengthLimitExceeded { get; private set; }
		/// <summary>
		/// Holds the sum of all reported final path lengths, not the last one.
		/// </summary>
		public int FinalPathLength { get; private set; }

		/// <summary>
		/// The averages use integer division, so fractions are dropped: 7 expanded nodes over 2
		/// solves give 3.
		/// </summary>
		public int AverageExpandedNodes { get; private set; }
		public int AverageAddedNodes { get; private set; }
		public int AverageClosedNodes { get; private set; }
		public int AveragePathLengthLimitExceeded { get; private set; }
		public int AverageFinalPathLength { get; private set; }
		public int PartialPathCount { get; private set; }
		public float PartialPathRatio { get; private set; }


		/// <summary>
		/// OnSolvingStarted must have run at least once before this or any other averaging event,
		/// because a SolverCount of 0 makes the integer division throw DivideByZeroException.
		/// </summary>
		public void NodeExpanded(ActionPlanner.LinkedAction opened) {
			mDebugStatisticsListeners.Apply(a => { a.NodeExpanded(opened); });
			ExpandedNodes++;
			AverageExpandedNodes = ExpandedNodes/SolverCount;
		}

		public void NodeAdded(ActionPlanner.LinkedAction added) {
			mDebugStatisticsListeners.Apply(a => { a.NodeAdded(added); });
			AddedNodes++;
			AverageAddedNodes = AddedNodes/SolverCount;
		}

		public void NodeClosed(ActionPlanner.LinkedAction closed) {
			mDebugStatisticsListeners.Apply(a => { a.NodeClosed(closed); });
			ClosedNodes++;
			AverageClosedNodes = ClosedNodes/SolverCount;
		}

		/// <summary>
		/// Rejected nodes are only forwarded to the child listeners, never counted.
		/// </summary>
		public void NodeRejected(ActionPlanner.LinkedAction rejected) {
			mDebugStatisticsListeners.Apply(a => { a.NodeRejected(rejected); });
		}

		public void PathLimitExceeded() {
			mDebugStatisticsListeners.Apply(a => { a.PathLimitExceeded(); });
			PathLengthLimitExceeded++;
			AveragePathLengthLimitExceeded = PathLengthLimitExceeded/SolverCount;
		}

		public void SetFinalPathLength(int finalPathLength) {
			mDebugStatisticsListeners.Apply(a => { a.SetFinalPathLength(finalPathLength); });
			FinalPathLength += finalPathLength;
			AverageFinalPathLength = FinalPathLength/SolverCount;
		}

		/// <summary>
		/// The float cast gives a real ratio rather than an integer one: 1 partial path over 4
		/// solves is 0.25.
		/// </summary>
		public void SetPathPartial() {
			mDebugStatisticsListeners.Apply(a => { a.SetPathPartial(); });
			PartialPathCount++;
			PartialPathRatio = PartialPathCount/(float) SolverCount;
		}

		public void AddDebugStatisticsListener(IActionPlannerDebugStatisticsListener debugStatisticsListener) {
			if(debugStatisticsListener == null) {
				return;
			}
			mDebugStatisticsListeners.Add(debugStatisticsListener);
		}

		public void ClearStatisticsListeners() {
			mDebugStatisticsListeners.Clear();
		}

		public void OnSolvingStarted() {
			SolverCount++;
		}



		/// <summary>
		/// The object initializer can reach the private setters because it runs inside the class.
		/// The copy starts with no child listeners, and any later event on it divides by the copied
		/// SolverCount.
		/// </summary>
		public CompoundRuntimeActionPlannerDebugStatisticsListener Copy() {
			return new CompoundRuntimeActionPlannerDebugStatisticsListener {
				SolverCount = SolverCount,
				ExpandedNodes = ExpandedNodes,
				AddedNodes = AddedNodes,
				ClosedNodes = ClosedNodes,
				PathLengthLimitExceeded = PathLengthLimitExceeded,
				FinalPathLength = FinalPathLength,
				AverageExpandedNodes = AverageExpandedNodes,
				AverageAddedNodes = AverageAddedNodes,
				AverageClosedNodes = AverageClosedNodes,
				AveragePathLengthLimitExceeded = AveragePathLengthLimitExceeded,
				AverageFinalPathLength = AverageFinalPathLength,
				PartialPathCount = PartialPathCount,
				PartialPathRatio = PartialPathRatio,
			};
		}
	}
}
