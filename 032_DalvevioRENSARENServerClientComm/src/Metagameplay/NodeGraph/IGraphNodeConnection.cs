/*
 * Describes a directed link between an origin and a target node, with a cost and a hidden flag.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	public interface IGraphNodeConnection
	{
		GraphNodeLinkComponent GraphNodeLinkComponent { get; }
		IGraphNode Node { get; }
		IGraphNode Origin { get; }
		/// <summary>
		/// A cost that path searches can read through IGraphNodePathingParameters.GetMovementCost.
		/// </summary>
		float Cost { get; }
		bool Hidden { get; }
	}
}
