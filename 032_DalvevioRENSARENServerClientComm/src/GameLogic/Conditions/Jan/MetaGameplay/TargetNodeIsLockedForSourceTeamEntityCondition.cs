/*
 * Checks whether the target node is locked for the source's team. The faction id from the source's
 * FactionMemberComponent is looked up in the LockedFactions of the target's NodeLockComponent; no
 * faction is configured on the condition.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetNodeIsLockedForSourceTeamEntityCondition : AnEntityCondition
  {
    public TargetNodeIsLockedForSourceTeamEntityCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      // Missing lock data on the target or missing faction membership on the source yields false.
      // For example, source faction 2 against locks {2} holds.
      if (!entityCalculationParameters.Target.TryGetComponent(out NodeLockComponent nodeLockComponent))
      {
        return false;
      }
      if (!entityCalculationParameters.Source.TryGetComponent(out FactionMemberComponent factionMemberComponent))
      {
        return false;
      }
      return nodeLockComponent.LockedFactions.Contains(factionMemberComponent.FactionId);
    }
  }
}
