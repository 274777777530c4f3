/*
 * Records a planner search as one entry per expanded node, each holding that node and the nodes
 * added or rejected while it was open.
 */
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
	public class PlannerReport {
		public List<OpenedNode> OpenedNodes {
			get;
		} = new List<OpenedNode>();

		public class OpenedNode {
			public ActionPlanner.LinkedAction Opened { get; }
			public List<ActionPlanner.LinkedAction> Added { get; } = new List<ActionPlanner.LinkedAction>();
			public List<ActionPlanner.LinkedAction> Rejected { get; } = new List<ActionPlanner.LinkedAction>();

			public OpenedNode(ActionPlanner.LinkedAction opened) {
				Opened = opened;
			}
		}
	}
}
