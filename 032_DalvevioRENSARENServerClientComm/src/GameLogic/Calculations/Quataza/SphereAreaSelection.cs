/*
 * Sets the activity's target area to the grid cells inside a sphere. The sphere's centre comes
 * from PositionProvider, and its radius is Range plus a status value of the executing entity. The
 * source's own cell can optionally be dropped. It writes TargetArea, TargetAreaDiameter and a full
 * 360 degree cone into the activity parameters for later steps.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SphereAreaSelection : ASourceCalculation {
    /// <summary>
    /// When false, the source's grid cell is removed from the area.
    /// </summary>
    public bool AffectsSource { get; set; } = true;


    /// <summary>
    /// Chooses the sphere's centre, and defaults to the activity's TargetPosition.
    /// </summary>
    public ACalculationExpression<IntVector2D, ICalculationParameters> PositionProvider { get; set; } = new TargetPositionExpression();


    /// <summary>
    /// Id of the executing entity's status value that is added to Range.
    /// </summary>
    public int RangeStatusValueId { get; set; }


    public int Range { get; set; }


    public override void ApplyTo(ActivityParameters activityParameters) {
      var range = Range;
      // With no executing entity the bonus is skipped. For example, Range 3 plus a status value of
      // 2 gives a radius of 5.
      if (activityParameters.ExecutingEntity != null)
        range += (int) activityParameters.ExecutingEntity.GetStatusValueOrDefault(RangeStatusValueId);

      var position = PositionProvider.Evaluate(activityParameters);
      var area = CalculateArea(activityParameters, range, position);
      if (!AffectsSource) {
        // List.Remove deletes only the first matching cell, and does nothing if the source's cell
        // is not in the area.
        var areaWithoutSource = area.ToList();
        areaWithoutSource.Remove(activityParameters.Source.GetAgentGridPosition());
        area = areaWithoutSource;
      }


      activityParameters.TargetArea = area;
      // The diameter field receives the same value that was passed as the sphere's range.
      activityParameters.TargetAreaDiameter = range;
      activityParameters.TargetConeAngle = 360f;
    }


    private IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext, int range, IntVector2D fromPosition) {
      var areaCalculator = activityContext.GameworldInstance.AreaCalculator;
      var position3D = LosWorldPosition.PositionToVector3D(fromPosition, activityContext.GameworldInstance.RuntimeGrid);

      return areaCalculator.CalculateSphereArea(position3D, range, activityContext.GameworldInstance.RuntimeGrid);
    }
  }
}
