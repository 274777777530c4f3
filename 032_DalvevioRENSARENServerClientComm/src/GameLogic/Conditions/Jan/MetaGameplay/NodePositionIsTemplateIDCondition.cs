/*
 * Checks whether the target stands on a node whose template reference equals
 * OverrideNodeTemplateId. The target's NodeGraphPositionComponent gives a node id, the node graph
 * system resolves that id to a node, and the node's TemplateReferenceComponent is compared.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class NodePositionIsTemplateIDCondition : AnEntityCondition
  {
    public int OverrideNodeTemplateId { get; set; }
    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      // A template id of 0 always fails, even for a node whose reference is 0.
      if (OverrideNodeTemplateId == 0)
      {
        return false;
      }
      if (entityCalculationParameters.Target.TryGetComponent(out NodeGraphPositionComponent comp))
      {
        var node = entityCalculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(comp.NodeId);
        if (node == null)
        {
          return false;
        }
        if (!node.Entity.TryGetComponent(out TemplateReferenceComponent tempRef))
        {
          return false;
        }
        return tempRef.Reference == OverrideNodeTemplateId;
      }
      return false;
    }
  }
}
