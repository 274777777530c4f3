using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class TargetIsLootableCondition : ASourceCondition
  {
    public TargetIsLootableCondition()
    {    
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      // Passes if at least one target is lootable; an empty target set fails.
      return context.TargetWorkspaces.Any(p =>
      {
        return IsLootable(p.Key);
      });
    }

    private bool IsLootable(Entity entity)
    {
      // A target must have a SlotsComponent. If it also has health and consciousness states, it
      // must be dead or unconscious. So an entity without those states is lootable, and a living,
      // conscious agent is not.
      return entity.TryGetComponent<SlotsComponent>(out var itemContainer) && (!entity.HasHealthAndConsciousnessStates() || (entity.IsAgentDead() || entity.IsAgentUnconscious()));
    }
  }
}
