/*
 * Hostile circular selection centred on the source instead of TargetPosition. The circle is built
 * only when the clicked cell holds at least one entity that is not flagged ignored; otherwise no
 * cells are returned. Calling the position overload directly skips the base AffectsSource cell
 * removal, though IsAffected still rejects the source.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using FullSerializer;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class CircularAreaTargetSelectionMeleeFoe : AnCircularAreaTargetSelection
  {
    public CircularAreaTargetSelectionMeleeFoe() : base(new IsHostileTargetRelationshipCondition())
    {

    }

    /// <summary>
    /// One shared empty array returned for every failed case.
    /// </summary>
    private readonly static IntVector2D[] NoTargetsInArea = new IntVector2D[0];
    protected override IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext)
    {
      var entitiesInArea = activityContext.GameworldInstance.RuntimeGrid.GetEntitiesFromPosition(activityContext.TargetPosition);

      if (entitiesInArea == null)
      {
        return NoTargetsInArea;
      }

      // An entity without GameplayPropertiesComponent counts as targetable, so a cell holding only
      // such an entity still lets the circle through.
      if (!entitiesInArea.Any(p => !activityContext.EntitySystem.TryGetComponent(p, out GameplayPropertiesComponent gameplayProperties) || !gameplayProperties.IgnoredInTargetSelection))
      {
        return NoTargetsInArea;
      }

      return CalculateArea(activityContext.Source.GetAgentGridPosition(), activityContext);
    }

    public override bool UseSourceEntityAsSkillCenter()
    {
      return true;
    }
  }
}
