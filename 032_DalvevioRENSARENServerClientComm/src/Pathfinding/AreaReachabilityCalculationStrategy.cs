/*
 * The simplest area strategy: every cell counts as valid for any entity, and a link is kept only
 * when its target position lies on the grid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
  public class AreaReachabilityCalculationStrategy : AAreaReachabilityCalculationStrategy
  {
    public override ICellValidCondition GetCellValidCondition(Entity sourceEntity)
    {
      return new CellAlwaysValidCondition();
    }

    protected override bool IsPositionValid(IntVector2D position, IRuntimeGrid grid)
    {
      return grid.IsPositionOnGrid(position);
    }
  }
}
