/*
 * Checks whether the target's graph node is occupied. It resolves the target's GraphNodeComponent
 * id through the node graph system and reads the node's Occupied flag.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetNodeIsOccupiedEntityCondition : AnEntityCondition
  {
    public TargetNodeIsOccupiedEntityCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      // Targets that are not graph nodes, or whose id resolves to no node, count as unoccupied.
      if (!entityCalculationParameters.Target.TryGetComponent(out GraphNodeComponent component))
      {
        return false;
      }
      var spawn = entityCalculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(component.Id);
      if (spawn == null)
      {
        return false;
      }
      return spawn.Occupied;
    }
  }
}
