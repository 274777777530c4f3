/*
 * Supplies movement costs and free-node and free-link checks for world map path searches.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
	public interface IGraphNodePathingParameters
	{
		/// <summary>
		/// Takes the parent search node, so a step's cost can depend on how the path arrived.
		/// </summary>
		float GetMovementCost(Node parentNode, IGraphNodeConnection connection);

		/// <summary>
		/// Only the node check takes the moving entity; the link check sees only the connection.
		/// </summary>
		bool IsNodeFreeForMovement(Entity entity, IGraphNode graphNode);

		bool IsLinkFreeForMovement(IGraphNodeConnection graphNodeConnection);
	}
}
