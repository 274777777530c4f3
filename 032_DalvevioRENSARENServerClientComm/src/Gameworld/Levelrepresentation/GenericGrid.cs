/*
 * A fixed-size grid that stores cells in a flat row-major array: index = width * y + x, so in a
 * 4-wide grid the cell (2,1) sits at index 6. Cells are made once in the constructor by a
 * caller-supplied function that receives each position and index. They can be fetched by index or
 * by position, and positions can be mapped to and from world coordinates.
 * MapCellToWorldCoordinates uses the origin copied from Source when Source was last assigned,
 * while MapToCellCoordinates reads the current WorldPosition of Source. Until Source is assigned,
 * the origin is (0,0).
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Wrapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class GenericGrid : IEnumerable<GameGridCell>, IEnumerable
	{
		private GameGridCell[] mCells;

		private IntVector2D mDimension;

		private Vector2D mOrigin;

		private IWorldPositionSource mSource;

		public GameObstacleThresholds Thresholds { get; }

		public float CellLength { get; }

		/// <summary>
		/// Length of a cell's diagonal: a side of 2 gives about 2.83.
		/// </summary>
		public float CellDiameter { get; }

		public IWorldPositionSource Source
		{
			private get
			{
				return mSource;
			}
			// Copies the source position into mOrigin at the moment of assignment. Assigning null
			// sets the origin back to zero.
			set
			{
				mSource = value;
				if (mSource != null)
				{
					mOrigin = Source.WorldPosition;
				}
				else
				{
					mOrigin = Vector2D.Zero;
				}
			}
		}

		/// <summary>
		/// Overall world size: a 4x3 grid with cells of side 2 gives (8,6).
		/// </summary>
		public Vector2D Size => Dimension.ToVector2D() * CellLength;

		public IntVector2D Dimension => mDimension;

		public GameGridCell this[int x, int y] => GetCell(x, y);

		public GenericGrid(IntVector2D dimension, float sizeLength, ObstacleThresholds thresholds, Func<IntVector2D, int, GameGridCell> cellInitializer)
		{
			CellLength = sizeLength;
			CellDiameter = sizeLength * (float)Math.Sqrt(2.0);
			Thresholds = new GameObstacleThresholds(thresholds);
			InitializeGrid(dimension, cellInitializer);
		}

		public IEnumerator<GameGridCell> GetEnumerator()
		{
			return mCells.AsEnumerable().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void InitializeGrid(IntVector2D dimension, Func<IntVector2D, int, GameGridCell> cellInitializer)
		{
			mDimension = dimension;
			// A zero width or height gives an empty array, so no cell can be looked up.
			mCells = new GameGridCell[dimension.X * dimension.Y];
			for (int row = 0; row < dimension.Y; row++)
			{
				for (int column = 0; column < dimension.X; column++)
				{
					IntVector2D position = new IntVector2D(column, row);
					int index = IndexOf(position);
					// The index passed in matches the storage slot, which lets callers use it as a
					// key for GetCell(int).
					mCells[index] = cellInitializer(position, index);
				}
			}
		}

		public GameGridCell GetCell(int x, int y)
		{
			return GetCell(new IntVector2D(x, y));
		}

		public GameGridCell GetCell(int key)
		{
			try
			{
				// An empty slot inside the array throws, while an index outside the array is
				// caught below and gives null, so callers have two failure modes to handle.
				if (mCells[key] == null)
				{
					throw new ArgumentOutOfRangeException("key", key, "Argument 'key' is out of range.");
				}
				return mCells[key];
			}
			catch (IndexOutOfRangeException)
			{
				return null;
			}
		}

		public GameGridCell GetCell(IntVector2D position)
		{
			if (!IsPositionOnGrid(position.X, position.Y))
			{
				// Positions are checked first, because a bad column could otherwise wrap onto the
				// next row of the flat array: (4,0) in a 4-wide grid would become index 4, the
				// cell (0,1).
				throw new PositionNotOnGridException(position, mDimension);
			}
			return mCells[IndexOf(position)];
		}

		private int IndexOf(IntVector2D position)
		{
			return mDimension.X * position.Y + position.X;
		}

		public bool IsPositionOnGrid(int x, int y)
		{
			// Both coordinates must be at least zero and less than the matching dimension.
			if (x < mDimension.X && x >= 0 && y < mDimension.Y)
			{
				return y >= 0;
			}
			return false;
		}

		public Vector2D MapCellToWorldCoordinates(int x, int y)
		{
			// Returns the centre of the cell: with origin (0,0) and side 1, the cell (2,3) maps to
			// (2.5,3.5). The inverse mapping floors (2.5,3.5) back to (2,3).
			return new Vector2D(mOrigin.X + (x + 0.5f) * CellLength, mOrigin.Y + (y + 0.5f) * CellLength);
		}

		public IntVector2D MapToCellCoordinates(Vector2D coordinates)
		{
			// Flooring rounds toward negative infinity, so positions just west or north of the origin
			// map to cell -1. The result is not checked against the grid bounds. Without a source,
			// world coordinates are measured from (0,0).
			Vector2D origin = mSource == null ? Vector2D.Zero : mSource.WorldPosition;
			return new IntVector2D((int)System.Math.Floor((coordinates.X - origin.X) / CellLength), (int)System.Math.Floor((coordinates.Y - origin.Y) / CellLength));
		}
	}
}
