/*
 * Keeps one field-of-view placeholder per grid cell. Each update tells every cell whether a given
 * entity sees it, so each placeholder can track which entities spot it.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization
{
    public class OwnFieldOfViewVisualization : IFieldOfViewVisualization
    {
        private readonly IFoVPlaceholder[,] mCells;
        private readonly IntVector2D mGridDimensions;

        public OwnFieldOfViewVisualization(IRuntimeGrid runtimeGrid, IFoVPlaceholderFactory placeholderFactory)
        {
            mGridDimensions = runtimeGrid.Dimensions;
            // The array is indexed [x, y] and sized from the grid dimensions read here at
            // construction.
            mCells = new IFoVPlaceholder[mGridDimensions.X, mGridDimensions.Y];
            for (var x = 0; x < mGridDimensions.X; x++)
            {
                for (var y = 0; y < mGridDimensions.Y; y++)
                {
                    var position = new IntVector2D(x, y);
                    var foVPlaceholder = placeholderFactory.Create(position);
                    mCells[x, y] = foVPlaceholder;
                }
            }
        }

        public void Update(Entity entity, HashSet<IntVector2D> visibleCells, bool isOwnEntity)
        {
            // A null set returns at once and leaves every cell's spotters as they were.
            if (visibleCells == null)
            {
                return;
            }

            // Walks the whole grid, so each call costs X times Y lookups. On a 2 by 2 grid with
            // visibleCells {(0,0)}, cell (0,0) gains the entity as spotter and the other three
            // cells drop it.
            for (var x = 0; x < mGridDimensions.X; x++)
            {
                for (var y = 0; y < mGridDimensions.Y; y++)
                {
                    var cell = mCells[x, y];
                    if (visibleCells.Contains(new IntVector2D(x, y)))
                    {
                        cell.AddSpotter(entity.Id);
                        continue;
                    }
                    cell.RemoveSpotter(entity.Id);
                }
            }
        }
    }
}
