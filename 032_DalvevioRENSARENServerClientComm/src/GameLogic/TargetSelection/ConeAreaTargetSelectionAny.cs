/*
 * Cone selection whose relationship check is IsNotIgnoredTargetRelationshipCondition rather than a
 * friend or foe test.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class ConeAreaTargetSelectionAny : AnConeAreaTargetSelection
  {
    public ConeAreaTargetSelectionAny() : base(new IsNotIgnoredTargetRelationshipCondition())
    {
    }
  }
}
