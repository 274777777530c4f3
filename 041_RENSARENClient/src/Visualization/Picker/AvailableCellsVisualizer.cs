/*
 * Marks reachable cells for both movement range and spawn range with one configured prefab path.
 * Both Visualize overloads clear earlier markers and then show a marker on each reachable cell.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Picker
{
    public class AvailableCellsVisualizer : Interfaces.Visualization.Picker.IMovementRangeVisualizationPart, ISpawnRangeVisualizationPart
    {
        private readonly ICellVisualization mCellVisualization;
        private readonly string mDefaultPrefab;

        public AvailableCellsVisualizer(ICellVisualization cellVisualization, string defaultPrefab)
        {
            mCellVisualization = cellVisualization;
            mDefaultPrefab = defaultPrefab;
        }

        public void Visualize(Interfaces.Visualization.Picker.MovementRangeVisualizationParameters visualizationParameters)
        {
            mCellVisualization.ClearAll();
            // The lambda builds a prefab description for each reachable cell.
            visualizationParameters.ReachableCells.Apply(
                c => mCellVisualization.ShowPrefab(c, CreateMovementCellVisualizationPrefab(mDefaultPrefab)));
        }

        public void Visualize(SpawnRangeVisualizationParameters visualizationParameters)
        {
            mCellVisualization.ClearAll();
            visualizationParameters.ReachableCells.Apply(
                c => mCellVisualization.ShowPrefab(c, CreateMovementCellVisualizationPrefab(mDefaultPrefab)));
        }

        /// <summary>
        /// Group "movementselection" with offset 0.05 puts these markers in their own slot, apart
        /// from grid planes and target markers on the same cell. A second marker of this group on
        /// the same cell replaces the first.
        /// </summary>
        private static VisualizationPrefab CreateMovementCellVisualizationPrefab(string path)
        {
            return new VisualizationPrefab(path, 0.05f, "movementselection");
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
