/*
 * Checks whether the target node is a direct neighbour of the node the source stands on. Both are
 * resolved to graph nodes through the node graph system, and the source node's ConnectedGraphNodes
 * is searched for the target node.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetNodeIsConnectedToSourceNodeEntityCondition : AnEntityCondition
  {
    [UsedImplicitly]
    public TargetNodeIsConnectedToSourceNodeEntityCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters parameters)
    {
      var nodeGraph = parameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem;
      if (!parameters.Target.TryGetComponent(out GraphNodeComponent n1))
      {
        return false;
      }

      var tmpNode = nodeGraph.GetGraphNodeFromId(n1.Id);
      var node = nodeGraph.GetGraphNodeFromId(parameters.Source.GetGraphNodeId());
      // If either id fails to resolve to a node, the condition is false.
      if (node == null || tmpNode == null)
      {
        return false;
      }

      return node.ConnectedGraphNodes.Contains(tmpNode);
    }
  }
}
