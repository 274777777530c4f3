/*
 * Builds a route step by step. Nodes are appended in call order and looked up through the node
 * graph system. The id stays 0 unless WithID is called. Build copies the current node list into a
 * new route.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    public class GraphNodeRouteBuilder : IGraphNodeRouteBuilder
    {
        private           int               mId;
        private           NodeGraphSystem   mNodeGraphSystem;
        private readonly  List<IGraphNode>  mNodes = new List<IGraphNode>();

        internal GraphNodeRouteBuilder(NodeGraphSystem nodeGraphSystem)
        {
            mNodeGraphSystem = nodeGraphSystem;
        }

        public GraphNodeRouteBuilder WithID(int id)
        {
            mId = id;
            return this;
        }

        /// <summary>
        /// Throws for ids that name no node, including null or empty ids, because the lookup
        /// returns null for those.
        /// </summary>
        public GraphNodeRouteBuilder WithNode(string id)
        {
            var graphNode = mNodeGraphSystem.GetGraphNodeFromId(id);
            if (graphNode == null)
            {
                Logger.Default.Error($"GraphNodeRouteBuilder.WithNode(): Cannot create GraphNodeRoute. Node [{id}] does not exist in NodeGraph");
                throw new Exception($"GraphNodeRouteBuilder.WithNode(): Cannot create GraphNodeRoute. Node [{id}] does not exist in NodeGraph");
            }
            mNodes.Add(graphNode);
            return this;
        }

        /// <summary>
        /// Calling WithNode again after Build does not alter the returned route, since it copies
        /// the list. The nodes still accumulate, though, and appear in the next Build.
        /// </summary>
        public IGraphNodeRoute Build()
        {
            return new GraphNodeRoute(mId, mNodes);
        }
    }
}
