/*
 * A numbered route made of an ordered list of graph nodes.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	public interface IGraphNodeRoute
	{
		List<IGraphNode> GraphNodes { get; }
		int Id { get; }
	}
}
