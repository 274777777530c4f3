/*
 * Stands in for a reachability cache by answering every query with nothing: no calculator, empty
 * ranges, an empty node list and an empty cell set. Invalidation calls have no effect.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullCachedReachabilityCalculator : ICachedReachabilityCalculator {

		/// <summary>
		/// Returns null, so callers must check it before use.
		/// </summary>
		public IReachablePositionsCalculator ReachablePositionsCalculator {
			get { return null; }
		}

		public ReachableRanges GetReachableRanges(Entity entity, ILocomotionParameters parameters) {
			return ReachableRanges.Empty;
		}

		public NodeList GetReachabilty(Entity entity, ILocomotionParameters parameters) {
			return NodeList.Empty;
		}

		public ICellPositionSet GetRangeWithCostLimit(Entity entity, float maxCost) {
			return CellPositionSet.Empty;
		}

		public void Invalidate() { }

		public void Invalidate(Entity entity) { }

	}

}
