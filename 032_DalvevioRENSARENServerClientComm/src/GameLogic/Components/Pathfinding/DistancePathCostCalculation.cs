/*
 * Path cost equal to the custom distance from the parent node's position to the candidate cell's
 * position; the link argument is not used.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class DistancePathCostCalculation : IPathCostCalculation
    {
        #region IPathCostCalculation  Members

        public float CalculateCost(Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            return parentNode.Position.CalculateCustomDistance(cell.Position);
        }
        #endregion
    }
}
