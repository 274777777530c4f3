/*
 * Picks the default anchor cell for an area-of-effect skill by walking from the caster's cell
 * toward the enemy core, one step at a time. GetPosition maps the entity's world position to a
 * cell and asks the core helper for a step direction. It then keeps the last cell where a dry run
 * of the skill succeeds and the cell lies on the grid.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class AreaOfEffectAnchorInitializer : IAreaOfEffectAnchorInitializer
    {
        private readonly IRuntimeGrid mRuntimeGrid;
        private readonly ICoreHelper mCoreHelper;

        public AreaOfEffectAnchorInitializer(IRuntimeGrid runtimeGrid, ICoreHelper coreHelper)
        {
            mRuntimeGrid = runtimeGrid;
            mCoreHelper = coreHelper;
        }

        /// <summary>
        /// If the very first step fails, the caster's own cell is returned. Example: start (2,2)
        /// and delta (1,0); if (3,2) and (4,2) pass but (5,2) fails, the result is (4,2). The walk
        /// stops at the first cell that fails a check.
        /// </summary>
        public IntVector2D GetPosition(IVisualEntity activeEntity, RuntimeSkillData skill)
        {
            var initialCellPoisition = mRuntimeGrid.MapToCellCoordinates(activeEntity.WorldPosition);
            var delta = mCoreHelper.GetEnemyCoreDirection(initialCellPoisition, activeEntity.TeamID);

            var result = initialCellPoisition;
            var cellPosition = initialCellPoisition + delta;
            while (IsCurrentAnchorValid(activeEntity, skill, cellPosition))
            {
                result = cellPosition;
                cellPosition += delta;
            }
            return result;
        }

        /// <summary>
        /// Both conditions must hold. The dry run uses the caster's ID and the candidate cell, and
        /// its feedback decides success.
        /// </summary>
        private bool IsCurrentAnchorValid(IVisualEntity activeEntity, RuntimeSkillData activeSkill, IntVector2D currentPosition)
        {
            return activeSkill.Dryrun(activeEntity.ID, currentPosition).Feedback.WasRunSuccessfully
                   && mRuntimeGrid.IsPositionOnGrid(currentPosition);
        }
    }
}
