/*
 * Checks that the target's graph node holds no rebel agents. The id from the target's
 * GraphNodeComponent is resolved through the node graph system. Each occupying entity is then
 * tested for a WorldMapAgentComponent whose AgentType is the rebels type.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetNodeContainsNoOtherRebelsCondition : AnEntityCondition
  {
    public override bool IsFulfilledBy(EntityCalculationParameters calculationParameters)
    {
      INodeGraphSystem nodeGraphSystem = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem;
      // A target without a graph node component, or whose id resolves to no node, fails instead of
      // counting as empty.
      if (!calculationParameters.Target.TryGetComponent(out GraphNodeComponent component))
      {
        return false;
      }
      IGraphNode spawn = nodeGraphSystem.GetGraphNodeFromId(component.Id);
      if (spawn == null)
      {
        return false;
      }
      return !spawn.OccupyingEntities.Where(IsRebel).ToList().Any();
    }

    private bool IsRebel(Entity entity)
    {
      // Entities without a WorldMapAgentComponent are never counted as rebels.
      if (entity.TryGetComponent(out WorldMapAgentComponent agent) && agent.AgentType == GameLogicIDs.MetagameplayAgentTypes.Rebels)
      {
        return true;
      }
      return false;
    }
  }
}
