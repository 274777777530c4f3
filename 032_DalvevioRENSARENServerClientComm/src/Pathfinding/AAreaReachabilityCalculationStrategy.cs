/*
 * Base for area reachability strategies: it holds fixed distance and distance-based path cost
 * objects, filters node links by a position test that subclasses define, and applies no link
 * conditions. Subclasses pick the cell condition for each source entity.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
  public abstract class AAreaReachabilityCalculationStrategy : IReachabilityCalculationStrategy
  {
    public IAreaDistanceCalculation DistanceCalculator { get; } = new AreaDistanceCalculation();

    public GameLogic.Components.Pathfinding.IPathCostCalculation PathCostCalculation { get; } = new
      GameLogic.Components.Pathfinding.DistancePathCostCalculation();
    public abstract ICellValidCondition GetCellValidCondition(Entity sourceEntity);

    /// <summary>
    /// The filter is lazy: each link is tested against IsPositionValid only as the caller
    /// enumerates, in the node's own link order.
    /// </summary>
    public IEnumerable<IRuntimeGridLink> GetLinksForNode(Node node, IRuntimeGrid grid)
    {
      foreach (IRuntimeGridLink link in node.Links)
      {
        IntVector2D targetPosition = link.Cell.Position;
        if (IsPositionValid(targetPosition, grid))
        {
          yield return link;
        }
      }
    }

    /// <summary>
    /// A fresh empty list on each call, so no link is ever rejected here.
    /// </summary>
    public List<ILinkValidCondition> GetLinkValidConditions(Entity sourceEntity)
    {
      return new List<ILinkValidCondition>();
    }

    protected abstract bool IsPositionValid(IntVector2D position, IRuntimeGrid grid);
  }
}
