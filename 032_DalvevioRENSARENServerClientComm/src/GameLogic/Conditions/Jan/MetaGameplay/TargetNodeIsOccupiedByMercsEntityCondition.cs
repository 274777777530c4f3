/*
 * Checks whether any entity occupying the target's graph node belongs to the AIM faction. The
 * target's GraphNodeComponent id is resolved to a node through the node graph system, and the ID
 * of each occupant's faction from GetFaction is compared.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetNodeIsOccupiedByMercsEntityCondition : AnEntityCondition
  {
    public TargetNodeIsOccupiedByMercsEntityCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      if (!entityCalculationParameters.Target.TryGetComponent(out GraphNodeComponent component))
      {
        return false;
      }
      // A target without the component, or with an id that resolves to no node, fails.
      IGraphNode spawn = entityCalculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(component.Id);
      if (spawn == null)
      {
        return false;
      }
      return spawn.OccupyingEntities.Any(p =>
      {
        Faction faction = p.GetFaction();
        // Occupants without a faction never match, so a node holding only faction-less entities
        // does not count.
        if (faction == null)
        {
          return false;
        }
        return faction.ID == GameLogicIDs.Factions.AIM;
      });
    }
  }
}
