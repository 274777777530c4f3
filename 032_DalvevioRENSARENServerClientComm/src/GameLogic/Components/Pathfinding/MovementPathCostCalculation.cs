/*
 * Step cost for pathfinding: a flat cost per move, a separate cost for diagonal moves, and a
 * surcharge for steep rises. The factory holds the configured flat and diagonal costs and hands
 * them to a new calculation on each Create.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class MovementPathCostCalculation : IPathCostCalculation
    {
        public float AdditionalHeightTraversalCost = 1.0f;
        public float Cost = 1.0f;
        public float DiagonalCost = 1.5f;

        #region IPathCostCalculation  Members

        public float CalculateCost(Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            float cost = Cost;

            // A move counts as diagonal only when both X and Y change. The diagonal cost replaces
            // the base cost rather than adding to it.
            if (parentNode.Position.X != cell.Position.X && parentNode.Position.Y != cell.Position.Y)
            {
                cost = DiagonalCost;
            }

            // Only rises of more than 0.9 count, either from the source cell up to the link or
            // from the link up to the target cell. Example: a diagonal step with FromCell 0, link
            // 1.0 and target 1.0 gives 1.5 + 1.0 = 2.5. A drop adds nothing.
            if (link.Height - link.FromCell.Height > 0.9f || link.Cell.Height - link.Height > 0.9f)
            {
                cost += AdditionalHeightTraversalCost;
            }

            return cost;
        }
        #endregion
    }

    public class MovementPathCostCalculationFactory : IPathCostCalculationFactory
    {
        #region IPathCostCalculationFactory  Members

        [IgnoreInSavegame]
        public float Cost = 1.0f;

        [IgnoreInSavegame]
        public float DiagonalCost = 1.5f;

        [UsedImplicitly]
        public MovementPathCostCalculationFactory() {}

        public object Instantiate()
        {
            // Clones only Cost and DiagonalCost, because AdditionalHeightTraversalCost is not a
            // factory setting.
            return new MovementPathCostCalculationFactory { Cost = this.Cost, DiagonalCost = this.DiagonalCost };
        }
        public IPathCostCalculation Create(Dictionary<IntVector2D, CellFlags> additionalCellInformation, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            // The cell information, entity and systems are ignored, and the new calculation keeps
            // the default height surcharge of 1.0.
            return new MovementPathCostCalculation { Cost = this.Cost, DiagonalCost = this.DiagonalCost };
        }
        #endregion
    }
}
