/*
 * Supplies the default movement rules for reachability through a single shared instance. It walks
 * every link of a node's cell, prices each step with a movement cost calculation, and builds cell
 * and link conditions from the moving entity's components.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
    public class PathfindingReachabilityCalculationStrategy : IReachabilityCalculationStrategy
    {
        public static PathfindingReachabilityCalculationStrategy Instance { get; } = new PathfindingReachabilityCalculationStrategy();

        public IPathCostCalculation PathCostCalculation { get; } = new MovementPathCostCalculation();

        private PathfindingReachabilityCalculationStrategy()
        {
        }

        /// <summary>
        /// Returns all links of the node's cell; the grid argument is not consulted.
        /// </summary>
        public IEnumerable<IRuntimeGridLink> GetLinksForNode(Node node, IRuntimeGrid grid)
        {
            return node.Links;
        }

        /// <summary>
        /// Starts from the free-for-movement condition and swaps in the one built by the entity's
        /// ICellValidConditionFactory component when it has one. A null entity keeps the default.
        /// </summary>
        public ICellValidCondition GetCellValidCondition(Entity sourceEntity)
        {
            ICellValidCondition condition = new IsCellFreeForMovementCondition(sourceEntity);
            if (sourceEntity != null && sourceEntity.HasComponent<ICellValidConditionFactory>())
            {
                condition = sourceEntity.GetComponent<ICellValidConditionFactory>().Create(sourceEntity);
            }
            return condition;
        }

        /// <summary>
        /// Creates one condition per ILinkValidConditionComponent. With none, the list is empty and
        /// every link passes.
        /// </summary>
        public List<ILinkValidCondition> GetLinkValidConditions(Entity sourceEntity)
        {
            var result = new List<ILinkValidCondition>();
            foreach (var condition in sourceEntity.GetComponents<ILinkValidConditionComponent>())
            {
                result.Add(condition.CreateCondition(sourceEntity));
            }
            return result;
        }
    }
}
