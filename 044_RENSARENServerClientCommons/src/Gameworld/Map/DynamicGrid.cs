/*
 * Wraps a static game grid with runtime state. Geometry, distances and coordinate mapping go to
 * the game grid, and tile status effects go to the dynamic grid information. Runtime cells are
 * created on first lookup and cached by position. Each cell receives the underlying game cell, the
 * shared dynamic information and this grid, and ToString draws only the cells created so far.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class DynamicGrid : IRuntimeGrid, IGridCoordinateMapper
    {
        private readonly IGameGrid mGameGrid;
        private readonly IDynamicGridInformation mDynamicGridInformation;
        private readonly IDictionary<IntVector2D, IRuntimeGridCell> mRuntimeGridCells;

        public DynamicGrid(IDynamicGridInformation dynamicGridInformation, IGameGrid gameGrid)
        {
            mGameGrid = gameGrid;
            mDynamicGridInformation = dynamicGridInformation;

            mRuntimeGridCells = new Dictionary<IntVector2D, IRuntimeGridCell>(new AotCompatibleComparer<IntVector2D>());
        }

        public IntVector2D GridDimensions => mGameGrid.Dimension;

        public void AddTileStatusEffect(IntVector2D position, TileStatusEffect tileStatusEffect)
        {
            mDynamicGridInformation.AddTileStatusEffect(position, tileStatusEffect);
        }

        public bool IsPositionOnGrid(IntVector2D position)
        {
            return mGameGrid.IsPositionOnGrid(position);
        }

        public int GetDistance(IntVector2D from, IntVector2D to)
        {
            return mGameGrid.GetDistance(from, to);
        }

        public IEnumerable<IntVector2D> GetAllCellPositions()
        {
            // Positions come from the game grid, not from the cached runtime cells.
            return mGameGrid.Select(c => c.Position);
        }

        public Vector2D MapToWorldCoordinates(IntVector2D position)
        {
            return mGameGrid.MapCellToWorldCoordinates(position);
        }

        public IntVector2D MapToCellCoordinates(Vector2D coordinates)
        {
            return mGameGrid.MapToCellCoordinates(coordinates);
        }

        public IRuntimeGridCell this[IntVector2D position] => GetRuntimeGridCell(position);

        private IRuntimeGridCell GetRuntimeGridCell(IntVector2D position)
        {
            // The first access creates the cell; later accesses return the same cached instance,
            // so state held by a runtime cell persists between lookups.
            if (!mRuntimeGridCells.ContainsKey(position))
                mRuntimeGridCells.Add(position, new RuntimeGridCell(mGameGrid[position], mDynamicGridInformation, this));

            return mRuntimeGridCells[position];
        }

        public override string ToString()
        {
            // Bounds come only from cached cells. Rows print from the highest Y down to 0 and
            // columns from 0 upward, so cells with negative coordinates never appear.
            var maximumXCoordinate = mRuntimeGridCells.MaxAotCompatible(c => c.Key.X);
            var maximumYCoordinate = mRuntimeGridCells.MaxAotCompatible(c => c.Key.Y);

            var result = new StringBuilder();
            
            // Each row starts with a newline. Example: cached cells (0,0) and (0,2) give maxX 0
            // and maxY 2, producing three lines S, ? and S, because both edge rows print S and the
            // uncached (0,1) prints ?.
            for (var row = maximumYCoordinate; row >= 0; row--)
            {
                result.Append("\n");
                for (var col = 0; col <= maximumXCoordinate; col++)
                {
                    IRuntimeGridCell gridCell;
                    mRuntimeGridCells.TryGetValue(new IntVector2D(col, row), out gridCell);
                    if (gridCell == null)
                        result.Append("?");
                    else if (row == 0 || row == maximumYCoordinate)
                        result.Append("S");
                    else if (!gridCell.IsTileWalkable && !gridCell.IsLocked)
                        result.Append("X");
                    else if (gridCell.IsTileWalkable && !gridCell.IsLocked)
                        result.Append("O");
                    else if (gridCell.IsLocked)
                        result.Append("L");
                }
            }
            return result.ToString();
        }
    }
}
