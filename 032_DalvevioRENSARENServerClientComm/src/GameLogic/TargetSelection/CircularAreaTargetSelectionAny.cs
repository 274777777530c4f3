/*
 * Circular area selection whose relationship check is IsTrueRelationshipCondition, leaving
 * selection to the remaining filters and Radius.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class CircularAreaTargetSelectionAny : AnCircularAreaTargetSelection
  {
    public CircularAreaTargetSelectionAny() : base(new IsTrueRelationshipCondition())
    {
    }
  }
}
