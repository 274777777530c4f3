/*
 * Cone selection that accepts only entities satisfying IsFriendlyTargetRelationshipCondition after
 * the shared filters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class ConeAreaTargetSelectionFriend : AnConeAreaTargetSelection
  {
    public ConeAreaTargetSelectionFriend() : base(new IsFriendlyTargetRelationshipCondition())
    {
    }
  }
}
