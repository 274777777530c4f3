/*
 * Holds the graph's nodes and places entities on them or removes entities from them.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	public interface INodeGraph
	{
		List<IGraphNode> GraphNodes { get; }

		/// <summary>
		/// Occupation is placed from a NodeGraphPositionComponent; clearing it needs only the
		/// entity.
		/// </summary>
		void ApplyOccupation(Entity entity, NodeGraphPositionComponent nodeGraphPositionComponent);
		void ClearOccupation(Entity entity);
	}
}
