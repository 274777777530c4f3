/*
 * Relationship condition that accepts a Relationship only when its Friendly flag is set; how the
 * relationship is obtained is left to the base class.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class IsFriendlyTargetRelationshipCondition : ATargetRelationshipCondition
  {
    [UsedImplicitly]
    public IsFriendlyTargetRelationshipCondition()
    {
    }

    protected override bool VerifyRelationship(Relationship relationship)
    {
      return relationship.Friendly;
    }
  }
}
