/*
 * Shows an invalid-move marker with a translated tooltip on cells where the active skill's
 * evaluation fails; the drawing itself is left to APositionHighlighter.
 */
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class InValidSkillTileHighlighter : APositionHighlighter
    {
        /// <summary>
        /// Static, so the prefab path and translated text are set up once for the type and shared
        /// by every instance.
        /// </summary>
        private static readonly TileHighlighterSetup sInValidCellPrefab = new TileHighlighterSetup("GUI/Missiongameplay/InValidTileMarker", LocalizationManager.Translate("ToolTipTexts.InvalidMove"));

        public InValidSkillTileHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity)
            : base(prefabFactory, activeEntity, sInValidCellPrefab)
        {
        }

        /// <summary>
        /// Inverse of a normal check: the marker is hidden when there is no result, no skill, or a
        /// successful result. With no result passed in, it evaluates the cell itself.
        /// </summary>
        protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            var evaluationResult = activityEvaluationResult ?? mActiveEntity.ActiveSkill.EvaluateTargetPosition(cellPosition, null);
            return evaluationResult == null || evaluationResult.SkillWasSuccessful || mActiveEntity.ActiveSkill.Skill == null;
        }

        public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            // Blocked on-grid cells clear the marker and report false before the base logic runs.
            if (grid.IsPositionOnGrid(cellPosition) && grid[cellPosition].IsBlocked)
            {
                Clear();
                return false;
            }

            return base.Highlight(grid, cellPosition, activityEvaluationResult);
        }
    }
}
