/*
 * Computes a detailed line-of-sight result from the source to a target position and turns it into
 * a visualization. The check runs during the logic-state phase and is stored in the result.
 * CreateVisualizationItem then reads that stored result, so it is null if the visualization is
 * built before ApplyLogicStateChanges runs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class DrawLosToPositionCalculation : ASourceCalculation
  {
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      activityParameters.ResultBuilder.AddSourceResult(
        new DrawLosToPositionCalculationResult(activityParameters.Source, activityParameters.TargetPosition));
    }
  }

  public class DrawLosToPositionCalculationResult : ACalculationResult
  {
    private IntVector2D mEndPosition;
    private ILineOfSightResult mResult;
    /// <summary>
    /// Kept alongside the base Target. The constructor passes the same entity to both.
    /// </summary>
    private Entity mSource;

    public DrawLosToPositionCalculationResult(Entity source, IntVector2D endPosition) : base(source)
    {
      mEndPosition = endPosition;
      mSource = source;
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
    {
      var endEntity = FindEntityAtPosition(gameworldInstance, mEndPosition);

      // With an entity on the cell, the entity-to-entity check is used. With none, or for a
      // position off the grid, the check goes to the bare position. Both checks allow
      // side-stepping.
      if (endEntity == null)
      {
        mResult = gameworldInstance.LineOfSightEvaluator.EntitySeesPositionWithSideSteppingDetailed(mSource, mEndPosition);
      }
      else
      {
        mResult = gameworldInstance.LineOfSightEvaluator.EntitySeesEntityWithSideSteppingDetailed(mSource, endEntity);
      }

      return LogicStateResult.Continue;
    }

    /// <summary>
    /// Returns null for positions off the grid. Otherwise it returns the first entity with a
    /// targetable occupation on that cell.
    /// </summary>
    Entity FindEntityAtPosition(IGameworldInstance gameworldInstance, IntVector2D endPosition)
    {
      if (gameworldInstance.RuntimeGrid.IsPositionOnGrid(endPosition))
      {
        var entityList = gameworldInstance.RuntimeGrid[endPosition].GetEntitiesWithTargetableOccupation();
        if (entityList.Any())
          return entityList[0];
      }
      return null;
    }

    public override IVisualizationItem CreateVisualizationItem(Gameworld.IVisualizationItemFactory visualizationItemFactory)
    {
      return visualizationItemFactory.CreateLosVisualizationItem(mSource, mEndPosition, mResult);
    }
  }
}
