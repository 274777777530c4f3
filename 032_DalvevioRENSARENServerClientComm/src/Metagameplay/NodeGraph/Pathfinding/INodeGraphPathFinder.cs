/*
 * Finds paths between graph nodes and measures node distance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
	public interface INodeGraphPathFinder
	{
		/// <summary>
		/// Path rules are passed in as IGraphNodePathingParameters, so one finder can search under
		/// different rules.
		/// </summary>
		GraphNodePath FindPath(Entity entity, IGraphNode start, IGraphNode end, IGraphNodePathingParameters pathingParameters);		
		int NodeDistance(IGraphNode a, IGraphNode b);
		/// <summary>
		/// Takes no arguments and returns nothing, so callers use it only to trigger a
		/// recalculation.
		/// </summary>
		void RecalculateReachability();
	}
}
