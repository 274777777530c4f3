/*
 * Pathfinding cost based on per-cell flags that mark enemy perception. In Create, the factory
 * builds a calculation over the caller's cell-flag dictionary using its two stored costs, and
 * ignores the other arguments. The calculation keeps a reference to that dictionary, so flags the
 * caller changes later affect any costs computed afterwards.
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
    public class PerceptionPathCostCalculation : IPathCostCalculation
    {
        public PerceptionPathCostCalculation(Dictionary<IntVector2D, CellFlags> additionalCellInformation)
        {
            // Stores the reference, not a copy.
            this.mAdditionalCellInformation = additionalCellInformation;
        }

        public float EnemyPerceptionCost { get; set; }
        public float EnemyConcealedPerceptionCost { get; set; }

        #region IPathCostCalculation  Members

        public float CalculateCost(Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            CellFlags cellFlags;
            // Cells missing from the dictionary cost 0.
            if (this.mAdditionalCellInformation.TryGetValue(cell.Position, out cellFlags))
            {
                // Plain perception is checked first, so a cell flagged both ways costs
                // EnemyPerceptionCost, not the concealed cost.
                if ((cellFlags & CellFlags.ENEMY_PERCEPTION) != 0)
                {
                    return EnemyPerceptionCost;
                }

                if ((cellFlags & CellFlags.ENEMY_CONCEALED_PERCEPTION) != 0)
                {
                    return EnemyConcealedPerceptionCost;
                }
            }

            // Also reached when a cell has flags but neither perception bit is set.
            return 0;
        }

        private readonly Dictionary<IntVector2D, CellFlags> mAdditionalCellInformation;

        #endregion
    }
    public class PerceptionPathCostCalculationFactory : IPathCostCalculationFactory
    {
        #region IPathCostCalculationFactory  Members

        [IgnoreInSavegame]
        public float EnemyPerceptionCost { get; set; }
        [IgnoreInSavegame]
        public float EnemyConcealedPerceptionCost { get; set; }

        [UsedImplicitly]
        public PerceptionPathCostCalculationFactory() {}

        public object Instantiate()
        {
            return new PerceptionPathCostCalculationFactory
                   {
                       EnemyConcealedPerceptionCost = EnemyConcealedPerceptionCost,
                       EnemyPerceptionCost = EnemyPerceptionCost
                   };
        }

        public IPathCostCalculation Create(Dictionary<IntVector2D, CellFlags> additionalCellInformation, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            // Each Create yields an independent calculation with the factory's current costs.
            // Changing the factory later does not affect calculations already made.
            return new PerceptionPathCostCalculation(additionalCellInformation)
                   {
                       EnemyConcealedPerceptionCost = EnemyConcealedPerceptionCost,
                       EnemyPerceptionCost = EnemyPerceptionCost
                   };
        }
        #endregion
    }
}
