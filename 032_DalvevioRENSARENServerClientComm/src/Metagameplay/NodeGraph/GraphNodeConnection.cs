/*
 * Describes a one-way link from an origin node to a target node, carrying the link component it
 * came from and a traversal cost (1 unless given). Hidden reflects the target node's state, not
 * the link's.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    public class GraphNodeConnection : IGraphNodeConnection
    {
        public GraphNodeConnection(IGraphNode originGraphNode, GraphNodeLinkComponent nodeLinkComponent,
                                   IGraphNode targetGraphNode, float cost = 1f)
        {
            Origin                 = originGraphNode;
            Node                   = targetGraphNode;
            GraphNodeLinkComponent = nodeLinkComponent;
            Cost                   = cost;
        }

        public IGraphNode Node { get; }

        public IGraphNode Origin { get; }

        public GraphNodeLinkComponent GraphNodeLinkComponent { get; }

        public float Cost { get; }

        /// <summary>
        /// Read live from the target node on each access, so a link becomes visible or hidden as
        /// soon as its target does.
        /// </summary>
        public bool Hidden => Node.IsHidden;

        public override string ToString()
        {
            return string.Format("{0} to {1}", GetType().Name, Node.Id);
        }
    }
}
