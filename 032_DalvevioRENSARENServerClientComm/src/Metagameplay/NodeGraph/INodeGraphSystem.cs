/*
 * Owns the node graph, its path finder and route storage, and moves entities between nodes.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	/// <summary>
	/// Extends IGraphNodeRouteManager, so the same object also stores routes.
	/// </summary>
	public interface INodeGraphSystem : IEventSystemInterest, IGraphNodeRouteManager
	{
		INodeGraph NodeGraph { get; }
		INodeGraphPathFinder NodeGraphPathFinder { get; }

		void Update(Entity entity);
		void UpdateAllEntities();
		/// <summary>
		/// Nodes can be found by string id, by group id, which may match several nodes, or by
		/// template id.
		/// </summary>
		IGraphNode GetGraphNodeFromId(string nodeId);
		List<IGraphNode> GetGraphNodesFromGroupId(int groupID);
		/// <summary>
		/// Both the entity and the target node are passed as Entity objects; requiresNodeConnection
		/// controls whether a link between the nodes is required, and the bool reports the outcome.
		/// </summary>
		bool GotoNode(Entity entity, Entity node, bool requiresNodeConnection);
		IGraphNode GetGraphNodeFromTemplateId(int templateId);
	}
}
