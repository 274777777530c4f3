/*
 * Cone selection that accepts only entities satisfying IsHostileTargetRelationshipCondition after
 * the shared filters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class ConeAreaTargetSelectionFoe : AnConeAreaTargetSelection
  {
    public ConeAreaTargetSelectionFoe() : base(new IsHostileTargetRelationshipCondition())
    {
    }
  }
}
