/*
 * Checks whether at least one target has an item selected, meaning its
 * CurrentSelectedItemComponent exists and points to an entity. The class holds no settings, so its
 * static instance can be shared.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class TargetHasWeaponEquippedCondition : ASourceCondition
  {
    /// <summary>
    /// static instance
    /// </summary>
    public static TargetHasWeaponEquippedCondition Instance { get; } = new TargetHasWeaponEquippedCondition();

    public TargetHasWeaponEquippedCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      return context.TargetWorkspaces.Any(p =>
      {
        var comp = p.Key.GetComponent<CurrentSelectedItemComponent>();
        return comp != null && comp.Entity != null;
      });
    }
  }
}
