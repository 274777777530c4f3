/*
 * Produces one scouting result for each node adjacent to the source's current graph node. The
 * source's NodeGraphPositionComponent gives a node id, and the node graph system resolves that id.
 * The entity of each ConnectedGraphNodes entry becomes a ScoutNodeCalculationResult that is added
 * to the result builder. A source without that component yields no results.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ScoutNeighborNodesCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            INodeGraphSystem nodeGraphSystem = activityParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem;

            NodeGraphPositionComponent sourceNodePositionComponent;
            if (activityParameters.Source.TryGetComponent(out sourceNodePositionComponent))
            {
                foreach (IGraphNode graphNode in nodeGraphSystem.GetGraphNodeFromId(sourceNodePositionComponent.NodeId)
                    .ConnectedGraphNodes)
                {
                    var calculationResult = new ScoutNodeCalculationResult(graphNode.Entity);
                    activityParameters.ResultBuilder.AddSourceResult(calculationResult);
                }
            }
        }
    }
}
