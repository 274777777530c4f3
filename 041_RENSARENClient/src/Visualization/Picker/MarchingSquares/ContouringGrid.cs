/*
 * Builds a marching-squares grid over a set of cell positions: each contouring cell samples the
 * 2x2 block from its own position to one step further in X and Y and packs which of those
 * positions are in the set into a 4-bit index. The grid covers the bounding box extended by one
 * row and column on the low side, so every set cell is a corner of four contouring cells.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
    public class ContouringGrid : Interfaces.Visualization.Picker.MarchingSquares.IContouringGrid
    {
        /// <summary>
        /// Starts the grid one step before the bounding box in both axes; without it, set cells on
        /// the low X and Y edges would never be sampled as far corners.
        /// </summary>
        private static readonly IntVector2D sOriginOffset = new IntVector2D(-1, -1);

        public IEnumerable<ContouringCell> GetContouringCells(ICellPositionSet cellPositionSet)
        {
            if (cellPositionSet.IsEmpty)
            {
                return new ContouringCell[0];
            }

            IntVector2D topLeftCorner = cellPositionSet.BoundingBox.TopLeftCorner + sOriginOffset;
            IntVector2D bottomRightCorner = cellPositionSet.BoundingBox.BottomRightCorner;

            var result = new List<ContouringCell>();
            for (int y = topLeftCorner.Y; y <= bottomRightCorner.Y; y++)
            {
                for (int x = topLeftCorner.X; x <= bottomRightCorner.X; x++)
                {
                    result.Add(CreateContouringCell(cellPositionSet, new IntVector2D(x, y)));
                }
            }
            return result;
        }

        private static ContouringCell CreateContouringCell(ICellPositionSet cellPositionSet, IntVector2D contouringCellPosition)
        {
            return new ContouringCell(contouringCellPosition, CalculateCellIndex(cellPositionSet, contouringCellPosition));
        }

        /// <summary>
        /// Bit 0 is (x, y+1), bit 1 (x+1, y+1), bit 2 (x+1, y) and bit 3 (x, y), giving 0 to 15.
        /// Example: for a set holding only (3,3) whose bounding box has both corners at (3,3), the
        /// grid runs from (2,2) to (3,3) and yields 2 at (2,2), 1 at (3,2), 4 at (2,3) and 8 at
        /// (3,3).
        /// </summary>
        private static int CalculateCellIndex(ICellPositionSet cellPositionSet, IntVector2D contouringCellPosition)
        {
            int bitValue = 0;
            if (cellPositionSet.Contains(new IntVector2D(contouringCellPosition.X, contouringCellPosition.Y + 1)))
            {
                bitValue += (1 << 0);
            }
            if (cellPositionSet.Contains(new IntVector2D(contouringCellPosition.X + 1, contouringCellPosition.Y + 1)))
            {
                bitValue += (1 << 1);
            }
            if (cellPositionSet.Contains(new IntVector2D(contouringCellPosition.X + 1, contouringCellPosition.Y)))
            {
                bitValue += (1 << 2);
            }
            if (cellPositionSet.Contains(new IntVector2D(contouringCellPosition.X, contouringCellPosition.Y)))
            {
                bitValue += (1 << 3);
            }
            return bitValue;
        }
    }
}
