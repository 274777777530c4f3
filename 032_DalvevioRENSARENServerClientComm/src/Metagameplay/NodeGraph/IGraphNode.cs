/*
 * Describes a world map node: its battles, connections, occupants, components, ids, visibility and
 * lock state.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	public interface IGraphNode
	{
		/// <summary>
		/// Story battles come as a List, while battle level components are only an IEnumerable.
		/// </summary>
		List<StoryBattleComponent> StoryBattles { get; }
		IEnumerable<GenericBattleComponent> BattleLevelComponents { get; }
		/// <summary>
		/// ConnectedGraphNodes lists the neighbour nodes, and Connections holds the link objects
		/// together with their cost and hidden flag.
		/// </summary>
		List<IGraphNode> ConnectedGraphNodes { get; }
		List<IGraphNodeConnection> Connections { get; }
		Entity Entity { get; }
		GraphNodeComponent GraphNodeComponent { get; }
		string Id { get; }
		int GroupId { get; }
		/// <summary>
		/// Occupied and OccupyingEntities both describe the entities on the node; AddOccupation and
		/// ClearOccupation change them.
		/// </summary>
		bool Occupied { get; }
		List<Entity> OccupyingEntities { get; }
		BreadCrumbComponent BreadCrumbComponent { get; }
		PresenceComponent PresenceComponent { get; }
		bool IsHidden { get; }
		int TemplateId { get; }
		bool IsFinishedBattleMap { get; }

		/// <summary>
		/// Takes the faction ids as params, so callers may pass one id, several ids, or an array.
		/// </summary>
		bool IsLockedForAny(params int[] factionIDs);
		/// <summary>
		/// Records both the link component and the target node, so they can be kept together as one
		/// connection.
		/// </summary>
		void AddConnection(GraphNodeLinkComponent nodeLinkComponent, IGraphNode graphNode);
		void AddOccupation(Entity entity);
		void ClearOccupation(Entity entity);
	}
}
