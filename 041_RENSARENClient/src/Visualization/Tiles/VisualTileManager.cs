/*
 * Keeps the visual tile for each walkable grid cell, keyed by cell position, and routes tile
 * effects and activations to those tiles. Initialize has to run first: any lookup while the map is
 * empty throws, while a position without a tile only logs a warning and does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Visualization.Tiles;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Client.Visualization.Tiles {
    public class VisualTileManager : IVisualTileManager {
        private readonly Dictionary<IntVector2D, IVisualTile> mTiles = new Dictionary<IntVector2D, IVisualTile>(new AotCompatibleComparer<IntVector2D>());

        public void Initialize(IRuntimeGrid grid, IVisualTileFactory tileFactory) {
            IEnumerable<IntVector2D> walkableCellPositions =
                from cellPosition in grid.GetAllCellPositions()
                where grid[cellPosition].IsWalkable
                select cellPosition;

            // A second call over the same positions throws, because Dictionary.Add rejects
            // existing keys.
            foreach (IntVector2D position in walkableCellPositions)
                mTiles.Add(position, tileFactory.Create(position));
        }

        public void TransitionTo(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect) {
            IVisualTile tile = GetTileAt(position);

            if (tile == null) {
                Logger.Warning("VisualTileManager.cs:{0} does not contain any tile", position);
                return;
            }

            // The hint is sent before the tile is disabled, so a tile whose effect removes its
            // target still receives its transition first.
            tile.TransitionTo(tileEffect.VisualizatonHint);

            if (tileEffect.RemovesTarget)
                tile.SetEnabled(false);
        }

        public void Activate(IntVector2D position) {
            IVisualTile tile = GetTileAt(position);

            if (tile == null) {
                Logger.Warning("VisualTileManager.cs:{0} does not contain any tile", position);
                return;
            }

            tile.Execute();
        }

        private IVisualTile GetTileAt(IntVector2D position) {
            // An empty map is treated as uninitialized, which also covers a grid with no walkable
            // cells.
            if (mTiles.Count == 0)
                throw new System.InvalidOperationException("Grid not initialized");

            IVisualTile tile;
            // A missing position, such as a non-walkable cell, leaves tile null for the callers to
            // handle.
            mTiles.TryGetValue(position, out tile);
            return tile;
        }
    }
}
