/*
 * Visualization step that, when executed, places a noise prefab at a grid cell and lifts it to
 * that cell's height.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Noise {
    public class NoiseVisualizationItem : AVisualizationItem {
        private readonly IRuntimeGrid mGrid;
        private readonly IntVector2D mPosition;
        private readonly string mPrefab;

        public NoiseVisualizationItem(IRuntimeGrid grid, string prefab, IntVector2D position) {
            mGrid = grid;
            mPrefab = prefab;
            mPosition = position;
        }

        public override void Execute() {
            // A null or empty prefab name makes this item do nothing.
            if (!string.IsNullOrEmpty(mPrefab)) {
                // The grid's 2D world X and Y become Unity X and Z, and the cell height fills Y.
                // For example, world (4, 7) at height 2 becomes (4, 2, 7).
                Vector2D position = mGrid.MapToWorldCoordinates(mPosition);
                float height = mGrid[mPosition].Height;

                NoiseVisualization visualization = new NoiseVisualization();
                visualization.Create(mPrefab, new Vector3D(position.X, height, position.Y));
            }
        }
    }
}
