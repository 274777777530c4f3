/*
 * Circular area selection whose final check is IsHostileTargetRelationshipCondition, so only
 * entities that pass that relationship test become targets.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class CircularAreaTargetSelectionFoe : AnCircularAreaTargetSelection
  {
    public CircularAreaTargetSelectionFoe() : base(new IsHostileTargetRelationshipCondition())
    {
    }
  }
}
