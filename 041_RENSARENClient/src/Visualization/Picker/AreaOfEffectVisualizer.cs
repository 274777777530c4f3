/*
 * Visualization part that marks every cell of the evaluated area of effect with the skill's
 * valid-area prefab, clearing earlier markers first. Clear and Dispose both remove all markers.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Picker
{
    public class AreaOfEffectVisualizer : IAoESkillSelectionVisualizationPart
    {
        private readonly ICellVisualization mCellVisualization;

        public AreaOfEffectVisualizer(ICellVisualization cellVisualization)
        {
            mCellVisualization = cellVisualization;
        }

        public void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters)
        {
            mCellVisualization.ClearAll();
            // One prefab description is built per call and reused for every cell.
            var gridPlane = GetAreaOfEffectPrefab(visualizationParameters.Skill.AreaOfEffectValidPrefab);

            foreach (var cellPosition in visualizationParameters.SkillEvaluationResult.AreaOfEffect)
                mCellVisualization.ShowPrefab(cellPosition, gridPlane);
        }

        /// <summary>
        /// Offset 0.1 and group "gridplane". Because CellVisualization keeps one object per cell
        /// and group, each cell holds at most one grid plane.
        /// </summary>
        private static VisualizationPrefab GetAreaOfEffectPrefab(string path)
        {
            return new VisualizationPrefab(path, 0.1f, "gridplane");
        }

        public void Clear()
        {
            mCellVisualization.ClearAll();
        }

        public void Dispose()
        {
            mCellVisualization.ClearAll();
        }
    }
}
