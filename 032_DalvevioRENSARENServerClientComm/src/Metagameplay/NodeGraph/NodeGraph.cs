/*
 * Wraps every entity that has a graph node component in a graph node, links the nodes from their
 * link components, and records which entities occupy which node. The node list is built once in
 * the constructor and handed out live, not copied.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    public class NodeGraph : INodeGraph
    {
        private readonly EntitySystem         mEntitySystem;
        private readonly List<IGraphNode>     mGameNodeGraphNodes;

        public NodeGraph(EntitySystem entitySystem)
        {
            mEntitySystem       = entitySystem;
            mGameNodeGraphNodes = new List<IGraphNode>();
            InitGameNodes();
        }

        public List<IGraphNode> GraphNodes => mGameNodeGraphNodes;

        public void ApplyOccupation(Entity entity, NodeGraphPositionComponent nodeGraphPositionComponent)
        {
            // An unknown node id is ignored silently, so the entity occupies nothing.
            var graphNode = mGameNodeGraphNodes.FirstOrDefault(a => a.Id == nodeGraphPositionComponent.NodeId);
            if (graphNode == null)
            {
                return;
            }
            graphNode.AddOccupation(entity);
        }

        public void ClearOccupation(Entity entity)
        {
            // Removes the entity from every node that lists it, not just the first one.
            mGameNodeGraphNodes.Where(a => a.OccupyingEntities.Contains(entity)).Apply(a => a.ClearOccupation(entity));
        }
        
        /// <summary>
        /// Two passes are needed: every node must exist before links are resolved, or links to
        /// nodes created later would be missed. Links whose target entity is not a graph node are
        /// dropped.
        /// </summary>
        private void InitGameNodes()
        {
            var graphNodes = mEntitySystem.GetEntitiesWithComponent<GraphNodeComponent>().ToList();
            foreach (var graphNodeEntity in graphNodes)
            {
                var node = new GraphNode(graphNodeEntity);
                mGameNodeGraphNodes.Add(node);
            }
            foreach (var node in mGameNodeGraphNodes)
            {
                var links = node.Entity.GetComponents<GraphNodeLinkComponent>().ToList();
                foreach (var link in links)
                {
                    var targetGraphNode = mGameNodeGraphNodes.FirstOrDefault(a => a.Entity == link.LinkedNode);
                    if (targetGraphNode != null)
                    {
                        node.AddConnection(link, targetGraphNode);
                    }
                }
            }
        }
    }
}
