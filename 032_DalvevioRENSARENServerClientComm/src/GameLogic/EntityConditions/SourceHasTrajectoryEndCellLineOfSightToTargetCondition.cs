using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the end point of the source entity's trajectory has line of sight to the target entity.
    /// </summary>
    public class SourceHasTrajectoryEndCellLineOfSightToTargetCondition : AnEntityCondition
    {
        public SourceHasTrajectoryEndCellLineOfSightToTargetCondition()
        {
        }

        /// <summary>
        /// Evaluates whether the end point of the source entity has line of sight to the target entity.
        /// </summary>
        /// <param name="context">The parameters used for evaluation.</param>
        /// <returns>True if the end point of the source entity has line of sight to the target entity; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // Line of sight evaluator instance to use in this calculation
            ILineOfSightEvaluator los = context.GameworldInstance.LineOfSightEvaluator;

            // Mark entity to use line of sight for evaluation
            context.SourceWorkspace.UsesLineOfSight = true;

            // The target is taken at its own position, while the source is moved to where its
            // trajectory ends.
            var target = LosEntity.FromEntity(context.Target);
            // Evaluate whether the source entity has line of sight to the target entity
            if (los.Evaluate(GetLosSourceEntity(context), target))
            {
                // Line of sight exists, return true
                return true;
            }

            // No line of sight, return false
            return false;
        }

        protected LosEntity GetLosSourceEntity(EntityCalculationParameters context)
        {
            IRuntimeGrid grid = context.GameworldInstance.RuntimeGrid;
            // The world X and Z of the trajectory end pick the cell; its Y is an absolute height.
            Vector3D worldPosition = context.SourceWorkspace.TrajectoryResult.EndCellPosition;
            IntVector2D gridPosition =
                grid.MapToCellCoordinates(new Vector2D(worldPosition.X, worldPosition.Z));

            float entityCenterHeight = grid[gridPosition].Height;
            float entityRelativeHeight = context.SourceWorkspace.TrajectoryResult.EndCellPosition.Y;
            // Converts the absolute Y into a height above the cell floor, as EntityHeight expects.
            entityRelativeHeight -= entityCenterHeight;

            // The trajectory end is raised by 0.25 before the line-of-sight test.
            var entityHeight = new EntityHeight(entityRelativeHeight + 0.25f);
            return new LosEntity(gridPosition, entityHeight);
        }
    }
}
