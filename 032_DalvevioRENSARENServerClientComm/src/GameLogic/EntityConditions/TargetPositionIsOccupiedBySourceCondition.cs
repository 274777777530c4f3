/*
 * Passes when the grid cell at the target's agent grid position lists the source among its
 * entities, meaning source and target share that tile.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetPositionIsOccupiedBySourceCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            IntVector2D targetPosition = entityCalculationParameters.Target.GetAgentGridPosition();
            IRuntimeGrid runtimeGrid = entityCalculationParameters.GameworldInstance.RuntimeGrid;
            // The on-grid check comes first, so the grid indexer is never read for an off-grid
            // position, and off-grid targets fail.
            if (
                runtimeGrid.IsPositionOnGrid(targetPosition)
                && runtimeGrid[targetPosition].Entities.Contains(entityCalculationParameters.Source)
            ) {
                return true;
            }

            return false;
        }

        public TargetPositionIsOccupiedBySourceCondition()
        {
        }
    }
}
