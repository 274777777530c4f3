/*
 * Places a tile marker at the hovered cell or at the end of the skill's evaluated movement path,
 * and only for evaluations of one specific activity id. Blocked on-grid cells clear the marker.
 * When the skill does not draw its path to the root position, or the path was truncated, the
 * marker moves to the path's last entry before the base class highlights it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class ValidSkillTileHighlighter : APositionHighlighter
    {
        /// <summary>
        /// As a static field initializer, the tooltip text is translated once when the type is
        /// initialized, not once per instance.
        /// </summary>
        private static readonly TileHighlighterSetup sValidCellPrefab = new TileHighlighterSetup("GUI/Missiongameplay/ValidTileMarker",LocalizationManager.Translate("ToolTipTexts.WalkHere"));

        public ValidSkillTileHighlighter(IPrefabFactory prefabFactory,IActiveEntity activeEntity) 
            : base(prefabFactory,activeEntity, sValidCellPrefab) {
        }

        protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
            return activityEvaluationResult == null || activityEvaluationResult.ActivityId != 1377257;
        }

        public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
            // A blocked cell on the grid clears the marker and returns false; off-grid cells go on
            // to the base class.
            if (grid.IsPositionOnGrid(cellPosition) && grid[cellPosition].IsBlocked) {
                Clear();
                return false;
            }

            // Without an active skill, the hovered cell is highlighted unchanged.
            if (mActiveEntity.ActiveSkill?.Skill == null) {
                return base.Highlight(grid, cellPosition, activityEvaluationResult);
            }

            bool drawPathToRootPosition = mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.PathInfo.DrawPathToRootPosition;

            var path = activityEvaluationResult?.SourceWorkspace.MovementPath;
            if (path != null && path.Entries.Length > 0) {
                // For example, if the path was truncated and ends at (4, 2), the marker goes to
                // (4, 2) instead of the hovered cell.
                if (path.Truncated || !drawPathToRootPosition) {
                    cellPosition = path.Entries[path.Entries.Length - 1].Position;
                }
            }

            return base.Highlight(grid, cellPosition, activityEvaluationResult);
        }
    }
}
