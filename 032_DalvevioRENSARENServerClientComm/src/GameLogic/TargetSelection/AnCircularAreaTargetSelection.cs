/*
 * Builds a circular area of Radius cells around TargetPosition from the gameworld's
 * AreaCalculator. When AffectsSource is false, the source is kept out twice: its grid cell is
 * removed from the area, and the source entity is rejected in IsAffected.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public abstract class AnCircularAreaTargetSelection : AnAreaTargetSelection
  {
    public int Radius { get; set; }
    public bool AffectsSource { get; set; }

    protected AnCircularAreaTargetSelection(ATargetRelationshipCondition allianceCondition) : base(allianceCondition)
    {
      AffectsSource = true;
    }

    protected override IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext)
    {
      var position = activityContext.TargetPosition;
      var area = CalculateArea(position, activityContext);

      if (!AffectsSource)
      {
        // Removing the cell also drops every other entity that is reached only through that cell.
        area.Remove(activityContext.Source.GetAgentGridPosition());
      }

      return area;
    }

    /// <summary>
    /// Separate overload so a subclass can centre the circle somewhere other than TargetPosition.
    /// </summary>
    protected System.Collections.Generic.ICollection<IntVector2D> CalculateArea(IntVector2D position, ActivityParameters activityContext)
    {
      return activityContext.GameworldInstance.AreaCalculator.CalculateCircularArea(position, Radius);
    }

    protected override bool IsAffected(Entity entity, ActivityParameters activityContext)
    {
      if (!AffectsSource)
      {
        // Still needed after the cell removal, because the source can be reached through another
        // cell that it occupies.
        if (entity == activityContext.Source)
        {
          return false;
        }
      }

      return base.IsAffected(entity, activityContext);
    }
  }
}
