/*
 * Spawns the world map from the current entity state. WorldMapInitialSpawnCalculation adds one
 * WorldMapInitialSpawnCalculationResult for the activity source. When applied, that result spawns
 * each entity with a GraphNodeComponent as a world map node, then each entity with a
 * NodeGraphPositionComponent as an agent on the node its position names. The source entity is only
 * the result's target; the spawning covers the whole entity system.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class WorldMapInitialSpawnCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityContext)
        {
            var initialSpawnResult = new WorldMapInitialSpawnCalculationResult(activityContext.Source);

            activityContext.ResultBuilder.AddSourceResult(initialSpawnResult);
        }
    }

    public class WorldMapInitialSpawnCalculationResult : ACalculationResult
    {
        /// <summary>
        /// These three fields are set at the start of ApplySingleStateChange and are what
        /// SpawnNodes and SpawnAgents read, so the helpers depend on being called from there.
        /// </summary>
        private EntitySystem mEntitySystem;
        private IGameworldInstance mGamworldInstance;
        private INodeGraphSystem mNodeGraphSystem;

        public WorldMapInitialSpawnCalculationResult(Entity target)
            : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            mEntitySystem = entitySystem;
            mGamworldInstance = gameworldInstance;
            mNodeGraphSystem = gameworldInstance.MetaSystemsContext.NodeGraphSystem;

            // Nodes are spawned before agents, so every node an agent is placed on has already
            // been spawned.
            SpawnNodes();
            SpawnAgents();

            return ControlFlowResult.Continue;
        }

        private void SpawnNodes()
        {
            // ToArray snapshots the query result before any spawning starts.
            foreach (var nodeEntry in mEntitySystem.Query(p => p.HasComponent<GraphNodeComponent>()).Select(p =>
                new {Entity = p, GraphNodeComponent = p.GetComponent<GraphNodeComponent>()}).ToArray())
            {
                mGamworldInstance.EntityService.SpawnWorldMapNode(nodeEntry.Entity);
            }
        }

        private void SpawnAgents()
        {
            foreach (var agentEntry in mEntitySystem.Query(p => p.HasComponent<NodeGraphPositionComponent>()).Select(p =>
                new {Entity = p, NodeGraphPositionComponent = p.GetComponent<NodeGraphPositionComponent>()})
                .ToArray())
            {
                // The agent's stored node id is resolved to its graph node, which is then passed
                // as the agent's spawn position.
                IGraphNode graphNode = mNodeGraphSystem.GetGraphNodeFromId(agentEntry.NodeGraphPositionComponent.NodeId);

                mGamworldInstance.EntityService.SpawnWorldMapAgent(agentEntry.Entity, graphNode);
            }
        }
    }
}
