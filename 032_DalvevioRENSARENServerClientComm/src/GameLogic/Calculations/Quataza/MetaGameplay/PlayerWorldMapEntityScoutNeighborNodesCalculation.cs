/*
 * Scouts the graph nodes adjacent to the player's world-map position. It takes the first entity
 * whose WorldMapAgentComponent reports IsPlayer and looks up the node named by its
 * NodeGraphPositionComponent. It then adds a ScoutNodeCalculationResult as a source result for
 * each directly connected node.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Metagameplay.Components;
    using RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
    using global::RENSAREN.Core.Compatibility.Utilities;
    using System.Linq;

    public class PlayerWorldMapEntityScoutNeighborNodesCalculation : ASourceCalculation
    {
        public PlayerWorldMapEntityScoutNeighborNodesCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // If there is no player agent, the calculation does nothing.
            var playerEntity = activityParameters.EntitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>()
                                                 .SelectIf(a => a.Key,a=>a.Value.IsPlayer)
                                                 .FirstOrDefault();
            if (playerEntity == null)
            {
                return;
            }

            var nodeGraphSystem = activityParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem;
            NodeGraphPositionComponent nodeGraphPositionComponent;
            // A player without a graph position produces no results.
            if (playerEntity.TryGetComponent(out nodeGraphPositionComponent))
            {
                var currentNode = nodeGraphSystem.GetGraphNodeFromId(nodeGraphPositionComponent.NodeId);
                var neigbouringNodes = currentNode.ConnectedGraphNodes;
                // Only direct neighbors are scouted; the player's current node gets no result.
                foreach (var neighbor in neigbouringNodes)
                {
                    ScoutNodeCalculationResult calcResult = new ScoutNodeCalculationResult(neighbor.Entity);
                    activityParameters.ResultBuilder.AddSourceResult(calcResult);
                }
            }
        }
    }
}
