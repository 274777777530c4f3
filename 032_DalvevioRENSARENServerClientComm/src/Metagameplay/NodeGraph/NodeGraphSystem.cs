/*
 * Keeps node occupation in step with each entity's position component, moves entities between
 * nodes, and stores named routes. Occupation is rebuilt in three cases: for every positioned
 * entity at construction, when an entity spawns, and when a position component is removed.
 * GotoNode rewrites the position, refreshes occupation, and only then publishes a node-reached
 * event. Routes are built through GraphNodeRouteBuilder and registered with unique, valid ids.
 */
using Dalvevio.Events;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.Routes;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    public class NodeGraphSystem : AnEventPublisher, INodeGraphSystem,
                                   IEventListener<ComponentRemovedEvent>,
                                   IEventListener<EntitySpawnedEvent>,
                                   IGraphNodeRouteManager
    {
        private readonly EntitySystem              mEntitySystem;
        private readonly List<IGraphNodeRoute>     mGraphNodeRoutes;
        private readonly NodeGraphPathFinder       mNodeGraphPathFinder;

        public NodeGraphSystem(EntitySystem entitySystem, INodeGraph nodeGraph)
        {
            mGraphNodeRoutes     = new List<IGraphNodeRoute>();
            mEntitySystem        = entitySystem;
            NodeGraph            = nodeGraph;
            // The reachability calculator and path finder both query this system for nodes.
            mNodeGraphPathFinder = new NodeGraphPathFinder(this, new NodeGraphReachabilityCalculator(this)); 
            // Must run after NodeGraph is assigned, since Update reads it.
            UpdateAllEntities();
        }


        /// <summary>
        /// Other component removals do not affect occupation, so they are ignored.
        /// </summary>
        public void On(ComponentRemovedEvent eventData)
        {
            if (eventData.Component is NodeGraphPositionComponent)
            {
                Update(eventData.Entity);
            }
        }

        public void On(EntitySpawnedEvent eventData)
        {
            Update(eventData.Entity);
        }

        public INodeGraph NodeGraph { get; }

        public INodeGraphPathFinder NodeGraphPathFinder
        {
            get => mNodeGraphPathFinder;
        }

        public IGraphNode GetGraphNodeFromId(string nodeId)
        {
            if (string.IsNullOrEmpty(nodeId))
            {
                return null;
            }
            // Linear search, and the first node with a matching id wins.
            return NodeGraph.GraphNodes.FirstOrDefault(a => a.Id == nodeId);
        }

        public List<IGraphNode> GetGraphNodesFromGroupId(int groupID)
        {
            return NodeGraph.GraphNodes.Where(a => a.GroupId == groupID).ToList();
        }

        public void UpdateAllEntities()
        {
            mEntitySystem.GetEntitiesAndComponent<NodeGraphPositionComponent>().SelectKeys().Apply(Update);
        }

        /// <summary>
        /// Clearing before applying keeps an entity from lingering on its old node. Entities
        /// without a position component end up on no node.
        /// </summary>
        public void Update(Entity entity)
        {
            NodeGraph.ClearOccupation(entity);
            if (!entity.TryGetComponent(out NodeGraphPositionComponent nodeGraphPositionComponent))
            {
                return;
            }
            NodeGraph.ApplyOccupation(entity, nodeGraphPositionComponent);
        }

        /// <summary>
        /// Returns false in three cases: the entity has no position component, the target entity is
        /// not a graph node, or a required connection from the current node is missing. When
        /// requiresNodeConnection is false, the entity jumps straight to the target, even with no
        /// current node.
        /// </summary>
        public bool GotoNode(Entity entity, Entity node, bool requiresNodeConnection)
        {
            if (entity.TryGetComponent(out NodeGraphPositionComponent nodeGraphPositionComponent))
            {
                IGraphNode currentNode = GetGraphNodeFromId(nodeGraphPositionComponent.NodeId);
                if (node.TryGetComponent(out GraphNodeComponent graphNodeComponent))
                {
                    IGraphNode targetGraphNode = GetGraphNodeFromId(graphNodeComponent.Id);
                    // targetGraphNode is used without a null check, so its id must name a node
                    // in the graph.
                    if (!requiresNodeConnection || (currentNode != null && currentNode.Connections.FirstOrDefault(p => p.Node.Id == targetGraphNode.Id) != null))
                    {
                        nodeGraphPositionComponent.NodeId = targetGraphNode.Id;
                        // Occupation is refreshed before the event, so listeners already see the
                        // entity on its new node.
                        Update(entity);
                        Publish(new NodeReachedEvent()
                        {
                            Entity = entity,
                            Node = GetGraphNodeFromId(targetGraphNode.Id)
                        });
                        return true;
                    }
                }
            }
            return false;
        }

        public IGraphNode GetGraphNodeFromTemplateId(int templateId)
        {
            return NodeGraph.GraphNodes.FirstOrDefault(a => a.TemplateId == templateId);
        }

        public IGraphNodeRouteBuilder GetGraphNodeRouteBuilder()
        {
            return new GraphNodeRouteBuilder(this);
        }

        /// <summary>
        /// Routes are rejected if their id is the invalid marker or is already registered. Ids are
        /// therefore unique within this system.
        /// </summary>
        public void AddGraphNodeRoute(IGraphNodeRoute route)
        {
            if (route.Id == MetaMapRouteIDs.INVALID_ROUTE)
            {
                throw new System.Exception("NodeGraphSystem.AddGraphNodeRoute(): Trying to add route with invalid ID!");
            }
            if (HasGraphNodeRoute(route.Id))
            {
                throw new System.Exception($"NodeGraphSystem.AddGraphNodeRoute(): Adding route with duplicate ID [{route.Id}]!");
            }
            mGraphNodeRoutes.Add(route);
        }

        public bool HasGraphNodeRoute(int id)
        {
            return mGraphNodeRoutes.Any(a => a.Id == id);
        }

        public bool TryGetGraphNodeRoute(int id, out IGraphNodeRoute graphNodeRoute)
        {
            graphNodeRoute = mGraphNodeRoutes.FirstOrDefault(a => a.Id == id);
            return graphNodeRoute != null;
        }

        public IGraphNodeRoute GetGraphNodeRoute(int id)
        {
            if (!HasGraphNodeRoute(id))
            {
                throw new System.Exception($"NodeGraphSystem.GetGraphNodeRoute(): Trying to get Route with non-existing id [{id}]");
            }
            // The existence check above makes First safe here. TryGetGraphNodeRoute is the
            // non-throwing variant.
            return mGraphNodeRoutes.First(a => a.Id == id);
        }

        public bool PredefinedRoutesInitialized { get; private set; }

        /// <summary>
        /// A repeated call logs an error but does not throw. The flag stays true.
        /// </summary>
        public void SetPredefinedRoutesInitialized()
        {
            if (PredefinedRoutesInitialized)
            {
                Logger.Default.Error("NodeGraphSystem.SetPredefinedRoutesInitialized(): Already initialized! Check your code.");
            }
            PredefinedRoutesInitialized = true;
        }
    }
}
