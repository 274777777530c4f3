/*
 * Computes the cost of reaching a cell over a link, given the parent node the path comes from.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public interface IPathCostCalculation
    {
        float CalculateCost(Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link);
    }
}
