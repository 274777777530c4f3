/*
 * Pathfinding cost for height changes along a link, split into two legs: from the source cell to
 * the link, and from the link to the target cell. Each leg whose height change exceeds a threshold
 * adds the up or down cost, while ladder links charge the ladder cost once instead. The factory
 * holds the three costs and passes them to a new calculation on each Create, ignoring its other
 * arguments.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class TerrainHeightCostCalculation : IPathCostCalculation
    {
        #region Constants

        /// <summary>
        /// Height changes of at most this size in either direction are free. The comparison is
        /// strict, so a change of exactly 0.6 adds nothing.
        /// </summary>
        private const float MINIMUM_HEIGHT_THRESHOLD = 0.6f;

        #endregion

        private readonly float mGoDownCost;
        private readonly float mGoUpCost;

        private readonly float mLadderCost;

        public TerrainHeightCostCalculation(float goUpCost, float goDownCost, float ladderCost)
        {
            this.mGoUpCost = goUpCost;
            this.mGoDownCost = goDownCost;
            this.mLadderCost = ladderCost;
        }

        #region IPathCostCalculation  Members

        public float CalculateCost(Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            float cost = 0.0f;

            float sourceCellHeight = link.FromCell.Height;
            float linkHeight = link.Height;
            float targetCellHeight = cell.Height;

            float heightDifference = linkHeight - sourceCellHeight;
            // First leg. A ladder takes precedence over the height difference, whatever its size.
            if (link.HeightConquerType == HeightConquerType.Ladder)
            {
                cost += this.mLadderCost;
            }
            else if (heightDifference > MINIMUM_HEIGHT_THRESHOLD)
            {
                cost += this.mGoUpCost;
            }
            else if (heightDifference < -MINIMUM_HEIGHT_THRESHOLD)
            {
                cost += this.mGoDownCost;
            }

            // Second leg. Ladders skip it, so a ladder link costs exactly mLadderCost. Non-ladder
            // examples: source 0, link 1.0, target 2.0 gives up + up; source 1.0, link 1.0, target
            // 0 gives down only.
            float targetHeightDifference = targetCellHeight - linkHeight;
            if (link.HeightConquerType != HeightConquerType.Ladder)
            {
                if (targetHeightDifference > MINIMUM_HEIGHT_THRESHOLD)
                {
                    cost += this.mGoUpCost;
                }
                else if (targetHeightDifference < -MINIMUM_HEIGHT_THRESHOLD)
                {
                    cost += this.mGoDownCost;
                }
            }

            // The result ranges from 0 for flat ground to the sum of two leg costs.
            return cost;
        }
        #endregion
    }
    public class TerrainHeightCostCalculationFactory : IPathCostCalculationFactory
    {
        [IgnoreInSavegame]
        public float GoUpCost { get; set; }
        [IgnoreInSavegame]
        public float GoDownCost { get; set; }

        [IgnoreInSavegame]
        public float LadderCost { get; set; }

        [UsedImplicitly]
        public TerrainHeightCostCalculationFactory() {}

        public object Instantiate()
        {
            return new TerrainHeightCostCalculationFactory { GoUpCost = GoUpCost, GoDownCost = GoDownCost, LadderCost = LadderCost };
        }

        public IPathCostCalculation Create(Dictionary<IntVector2D, CellFlags> additionalCellInformation, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            return new TerrainHeightCostCalculation(GoUpCost, GoDownCost, LadderCost);
        }
    }
}
