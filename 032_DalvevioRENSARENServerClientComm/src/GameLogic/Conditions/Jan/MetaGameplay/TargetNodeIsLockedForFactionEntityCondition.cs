/*
 * Checks whether the target node's NodeLockComponent lists the faction that the source entity
 * belongs to, as given by the source's FactionMemberComponent.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetNodeIsLockedForFactionEntityCondition : AnEntityCondition
  {
    public int FactionId { get; set; }

    [UsedImplicitly]
    public TargetNodeIsLockedForFactionEntityCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      // FactionId only gates the check. A value of 0 fails it, and any other value lets the lookup
      // proceed using the source's own faction.
      if (FactionId == 0)
      {
        return false;
      }
      if (!entityCalculationParameters.Target.TryGetComponent(out NodeLockComponent nodeLockComponent))
      {
        return false;
      }
      // A source without faction membership fails the condition.
      if (!entityCalculationParameters.Source.TryGetComponent(out FactionMemberComponent factionMemberComponent))
      {
        return false;
      }
      return nodeLockComponent.LockedFactions.Contains(factionMemberComponent.FactionId);
    }
  }
}
