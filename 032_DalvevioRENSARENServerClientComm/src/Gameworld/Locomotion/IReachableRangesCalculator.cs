/*
 * Declares how movement reach is computed for an entity: reachable ranges or a pathfinding node
 * list from locomotion parameters, or a cell set bounded by a float cost ceiling. It also exposes
 * the pathfinding calculator it works with.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public interface IReachableRangesCalculator
    {
        Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.IReachablePositionsCalculator ReachablePositionsCalculator { get; }

        ReachableRanges GetReachableRanges(Entity entity, ILocomotionParameters parameters);

        Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.NodeList GetReachabilty(Entity entity, ILocomotionParameters parameters);

        /// <summary>
        /// Takes only a maximum cost instead of locomotion parameters, so the limit is on cost
        /// alone.
        /// </summary>
        ICellPositionSet GetRangeWithCostLimit(Entity entity, float maxCost);
    }
}
