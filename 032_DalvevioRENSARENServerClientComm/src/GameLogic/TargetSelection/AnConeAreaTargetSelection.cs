/*
 * Builds a cone from the source's grid cell toward TargetPosition. The effective radius and angle
 * are the configured values plus the executing entity's status values named by the two ids, and
 * the angle also gains the trigger context's extra cone angle. The final values are written back
 * to the activity context for later use.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public abstract class AnConeAreaTargetSelection : AnAreaTargetSelection
  {
    public int Radius { get; set; }
    public float Angle { get; set; }

    public int RangeStatusValueId { get; set; }
    public int AngleStatusValueId { get; set; }

    protected AnConeAreaTargetSelection(ATargetRelationshipCondition allianceCondition) : base(allianceCondition)
    {
    }

    protected override IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext)
    {
      var areaCalculator = activityContext.GameworldInstance.AreaCalculator;
      var entity = activityContext.Source;
      var positionComponent = activityContext.EntitySystem.GetComponent<IPositionComponent>(entity);
      var sourcePosition = positionComponent.GridPosition;
      if (sourcePosition == activityContext.TargetPosition)
      {
        // Identical positions would give a zero direction, so the area is empty and
        // TargetAreaDiameter and TargetConeAngle are left unchanged.
        return new IntVector2D[0];
      }

      var direction = activityContext.TargetPosition - sourcePosition;

      var angle = Angle;
      var radius = Radius;
      if (activityContext.ExecutingEntity != null)
      {
        // Status bonuses are truncated to int, so a range bonus of 2.7 adds 2 and an angle bonus
        // of 15.9 adds 15.
        radius += (int)activityContext.ExecutingEntity.GetStatusValueOrDefault(RangeStatusValueId);
        angle += (int)activityContext.ExecutingEntity.GetStatusValueOrDefault(AngleStatusValueId);
      }

      // Added even when there is no executing entity.
      angle += activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(SkillParameters.AdditionalConeAngle);
      var targettedArea = areaCalculator.CalculateConeArea(sourcePosition, direction, radius, angle);
      // Stores the radius itself, not twice the radius, despite the property name.
      activityContext.TargetAreaDiameter = radius;
      activityContext.TargetConeAngle = angle;

      return targettedArea;
    }
  }
}
