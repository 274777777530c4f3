/*
 * Computes sets of grid cells for area effects. Every shape begins with a flood from a centre cell
 * within range, run by the reachable-positions calculator under a strategy that limits which cells
 * count: the area strategy for circles and the cone strategy for cones. The sphere and
 * height-filtered cone variants then trim that 2D set by comparing world-space positions from
 * LosWorldPosition. Both cone variants drop the centre cell. The static ApplyLineOfSight filters
 * any cell collection separately, and the area methods need an instance built with the calculator
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class AreaCalculator : IAreaCalculator
  {
    /// <summary>
    /// One shared instance, used for both circular and sphere areas.
    /// </summary>
    private readonly AreaReachabilityCalculationStrategy mAreaReachabilityCalculationStrategy;

    private readonly IReachablePositionsCalculator mReachablePositionCalculator;

    [UsedImplicitly]
    public AreaCalculator() { }

    public AreaCalculator(IReachablePositionsCalculator reachablePositionCalculator)
    {
      mReachablePositionCalculator = reachablePositionCalculator;
      mAreaReachabilityCalculationStrategy = new AreaReachabilityCalculationStrategy();
    }

    public ICollection<IntVector2D> CalculateCircularArea(IntVector2D position, int range)
    {
      return CalculateArea(position, range, mAreaReachabilityCalculationStrategy);
    }

    public IEnumerable<IntVector2D> CalculateSphereArea(Vector3D position, float range, IRuntimeGrid grid)
    {
      // World X and Z map to grid X and Y and are truncated, so (3.9, h, 2.2) with range 4.5
      // floods from (3,2) with range 4; GetSphereArea then trims by true 3D distance.
      var circularArea = CalculateArea(new IntVector2D((int) position.X, (int) position.Z), (int) range, mAreaReachabilityCalculationStrategy);
      return GetSphereArea(circularArea, position, range, grid);
    }

    public IEnumerable<IntVector2D> CalculateConeArea(IntVector2D position, IntVector2D targetDirection, int range, float angle)
    {
      // Built per call because the cone strategy holds the origin, direction and angle.
      var coneReachabilityCalculationStrategy = new ConeAreaReachabilityCalculationStrategy(position, targetDirection, angle);
      // Filtered lazily, so the caller receives the cone without the cell it starts from.
      return CalculateArea(position, range, coneReachabilityCalculationStrategy, angle).Where(p => !p.Equals(position));
    }

    public IEnumerable<IntVector2D> CalculateHeightFilteredConeArea(Vector3D position, Vector3D targetDirection, int range, float angle, IRuntimeGrid grid)
    {
      var gridPos = new IntVector2D((int)position.X, (int)position.Z);
      var dir = new IntVector2D((int)targetDirection.X, (int)targetDirection.Z);
      var coneReachabilityCalculationStrategy = new ConeAreaReachabilityCalculationStrategy(gridPos, dir, angle);
      var circularArea = CalculateArea(gridPos, range, coneReachabilityCalculationStrategy, angle);

      // Replaces the flood result with the subset whose world-space direction lies within the
      // angle.
      circularArea = GetHeightFilteredConeArea(circularArea, position, targetDirection, angle, grid);

      
      return circularArea.Where(p => !p.Equals(gridPos));
    }

    private ICollection<IntVector2D> CalculateArea(IntVector2D position, int range, IReachabilityCalculationStrategy reachabilityCalculationStrategy, float angle = 360)
    {
      // Only the reached cells are taken from the calculator's result.
      return mReachablePositionCalculator.GetReachablePositions(position, range, reachabilityCalculationStrategy, null).ReachableCells;
    }

    public static ICollection<IntVector2D> ApplyLineOfSight(IEnumerable<IntVector2D> collection, ILineOfSightEvaluator lineOfSight, LosEntity startEntity)
    {
      // Uses a ground-level end height for every target cell.
      return ApplyLineOfSight(collection, lineOfSight, startEntity, EntityHeight.Zero);
    }

    public static ICollection<IntVector2D> ApplyLineOfSight(IEnumerable<IntVector2D> collection, ILineOfSightEvaluator lineOfSight, LosEntity startEntity, EntityHeight endHeight)
    {
      // Copying into a HashSet removes duplicates from the input, so the result holds each visible
      // cell once.
      var visibleCells = new HashSet<IntVector2D>(collection);

      // Keeps a cell only when line of sight from the start entity reaches that cell at the given
      // height.
      visibleCells.RemoveWhere(endposition => !lineOfSight.Evaluate(startEntity, new LosEntity(endposition, endHeight)));

      return visibleCells;
    }

    private ICollection<IntVector2D> GetHeightFilteredConeArea(IEnumerable<IntVector2D> area, Vector3D sourcePosition, Vector3D targetDirection, float maxAngle, IRuntimeGrid grid)
    {
      var coneCells = new HashSet<IntVector2D>();

      foreach (var position in area)
      {
        // Each cell is taken at height 0 before the angle to the source's world position is
        // measured.
        var target = LosWorldPosition.PositionToVector3D(new EntityHeight(0), position, grid);
        var conePosition = target - sourcePosition;
        var angle = Vector3D.AngleGrad(targetDirection, conePosition);

        // Abs treats angles on either side of the direction the same way; a cell exactly at
        // maxAngle is kept.
        if (System.Math.Abs(angle) <= maxAngle)
        {
          coneCells.Add(position);
        }
      }
      return coneCells;
    }

    private IEnumerable<IntVector2D> GetSphereArea(IEnumerable<IntVector2D> area, Vector3D sourcePosition, float range, IRuntimeGrid grid)
    {
      var sphereCells = new HashSet<IntVector2D>();

      // Squared values avoid a square root: with range 3 the limit is 9, so an offset of (2,1,2),
      // which gives 4+1+4=9, is kept and (2,2,2), which gives 12, is not.
      var squaredRange = range * range;

      foreach (var position in area)
      {
        // Uses the overload without an explicit height, unlike the cone filter.
        var target = LosWorldPosition.PositionToVector3D(position, grid);
        var spherePosition = target - sourcePosition;
        var squaredAbs = spherePosition.SquaredAbs();

        if (squaredAbs <= squaredRange)
        {
          sphereCells.Add(position);
        }
      }

      return sphereCells;
    }
  }
}
