/*
 * Holds a numbered, ordered list of graph nodes. Both the constructor and the GraphNodes getter
 * copy the list, so neither the caller nor the builder can change a route after it is created.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    public class GraphNodeRoute : IGraphNodeRoute
    {
        private readonly List<IGraphNode> mGraphNodes;
        private          int              mId;

        internal GraphNodeRoute(int id, List<IGraphNode> nodes)
        {
            mId          = id;
            mGraphNodes  = nodes.ToList();
        }

        public List<IGraphNode> GraphNodes
        {
            get => mGraphNodes.ToList();
        }

        public int Id => mId;
    }
}
