/*
 * Checks whether the source entity is itself a node locked for the configured faction, by looking
 * up FactionId in the LockedFactions of the source's NodeLockComponent.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class SourceNodeIsLockedForFactionSourceCondition : ASourceCondition
  {
    public int FactionId { get; set; }

    [UsedImplicitly]
    public SourceNodeIsLockedForFactionSourceCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters activityParameters)
    {
      // FactionId 0 fails at once, as does a source without a NodeLockComponent. For example,
      // FactionId 3 with LockedFactions {1, 3} is fulfilled.
      if (FactionId == 0)
      {
        return false;
      }
      if (!activityParameters.Source.TryGetComponent(out NodeLockComponent nodeLockComponent))
      {
        return false;
      }
      return nodeLockComponent.LockedFactions.Contains(FactionId);
    }
  }
}
