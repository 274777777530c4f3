/*
 * Chooses the activity's TargetPosition by gathering the cells in a sphere of radius MAXRANGE
 * around the source's 3D position. It narrows them to the result of the line-of-sight step, keeps
 * those that satisfy TargetSelectionCondition and takes the one nearest to the source's grid cell.
 * The result is written straight into the ActivityParameters instead of being returned, so later
 * steps of the same activity read it from there.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class ForcedBodyDropDownPositionSelectionCalculation : ASourceCalculation {
    /// <summary>
    /// Radius handed to CalculateSphereArea, so no cell outside this sphere is ever a candidate.
    /// </summary>
    private const int MAXRANGE = 10;


    /// <summary>
    /// Every candidate cell must satisfy this condition. The default is a
    /// BodyDropDownLocationCondition with Adjacent and UseOriginalTargetPosition both false, and
    /// the setter lets a configured condition replace it.
    /// </summary>
    public IEntityCondition TargetSelectionCondition { get; set; } = new BodyDropDownLocationCondition {Adjacent = false, UseOriginalTargetPosition = false};


    public override void ApplyTo(ActivityParameters activityParameters) {
      // Each cell is tested through fresh EntityCalculationParameters with a null target entity
      // and TargetPosition set to that cell. The survivors are sorted by DistanceTo the source's
      // grid cell. OrderBy is stable, so two cells at the same distance keep the order
      // CalculateArea produced.
      var targetPositions = CalculateArea(activityParameters)
          .Where(e => TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(null, activityParameters) {TargetPosition = e}))
          .OrderBy(a => a.DistanceTo(activityParameters.Source.GetAgentGridPosition())).ToList();
      // With no candidate an error is logged and TargetPosition falls back to the source's grid
      // position.
      if (!targetPositions.Any()) {
        Logger.Debug.Error("ForcedBodyDropDown found no valid location");
        activityParameters.TargetPosition = activityParameters.Source.GetAgentGridPosition();
        return;
      }


      // The list cannot be empty here because of the early return above, so this is the closest
      // valid cell.
      activityParameters.TargetPosition = targetPositions.FirstOrDefault();
    }


    /// <summary>
    /// Raises the source's grid cell to a 3D point using the entity's height, so the sphere is
    /// centred on that point. The sphere cells are materialized with ToList and passed, together
    /// with the instance's line-of-sight evaluator and the source as a LosEntity, to
    /// ApplyLineOfSight, whose output is the candidate set.
    /// </summary>
    private IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext) {
      var areaCalculator = activityContext.GameworldInstance.AreaCalculator;
      var entity = activityContext.Source;
      var entityHeight = EntityHeight.FromEntityRoot(entity);
      var position = activityContext.EntitySystem.GetComponent<IPositionComponent>(entity);
      var position2D = position.GridPosition;
      var grid = activityContext.GameworldInstance.RuntimeGrid;
      var position3D = LosWorldPosition.PositionToVector3D(entityHeight, position2D, grid);

      return AreaCalculator.ApplyLineOfSight(areaCalculator.CalculateSphereArea(position3D, MAXRANGE, grid).ToList(), activityContext.GameworldInstance.LineOfSightEvaluator,
                                             LosEntity.FromEntity(entity));
    }
  }
}
