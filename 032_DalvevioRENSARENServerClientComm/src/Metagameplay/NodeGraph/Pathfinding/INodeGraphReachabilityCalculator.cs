/*
 * Computes which world map nodes are reachable and returns them as a NodeList.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
	public interface INodeGraphReachabilityCalculator
	{
		/// <summary>
		/// ApplyDijkstra starts from a given node with an integer range; GetReachabilty starts from
		/// an entity.
		/// </summary>
		NodeList ApplyDijkstra(IGraphNode startNode, int range, IGraphNodePathingParameters pathingParameters);
		NodeList GetReachabilty(Entity entity, IGraphNodePathingParameters parameters);
	}
}
