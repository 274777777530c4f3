/*
 * Circular area selection restricted by IsFriendlyTargetRelationshipCondition to entities whose
 * relationship is friendly.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class CircularAreaTargetSelectionFriend : AnCircularAreaTargetSelection
  {
    public CircularAreaTargetSelectionFriend() : base(new IsFriendlyTargetRelationshipCondition())
    {
    }
  }
}
