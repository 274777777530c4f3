using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Wrapper;
using RENSAREN.Core.Compability.Math;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PositionNotOnGridException = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.PositionNotOnGridException;

namespace RENSAREN.Core.Compability.Gameplay.Levelrepresentation
{
	/// <summary>
	/// Cells live in one flat row-major array, and each cell's key is its index in that array.
	/// </summary>
	public class GenericGrid<T> : IEnumerable<T> where T : class,IGridCell
	{
		private T[] mCells;
		private IntVector2D mDimension;

		public float CellLength { get; private set; }
		public float CellDiameter { get; private set; }

		public IGameObjectWrapper Source { private get; set; }

		public Vector2D Origin
		{
			get
			{
				// Without a source, world coordinates are measured from (0,0).
				return Source == null ? new Vector2D(0, 0) : Source.WorldPosition;
			}
		}

		public Vector2D Size
		{
			get
			{
				return Dimension.ToVector2D() * CellLength;
			}
		}

		/// <summary>
		/// Creates a new grid with x*y cells.
		/// </summary>
		/// <param name="dimension">Amount of cells in x and y direction.</param>
		/// <param name="sizeLength">Length of one cell.</param>
		public GenericGrid(IntVector2D dimension, float sizeLength, Func<IntVector2D, int, T> cellInitializer)
		{
			InitializeGrid(dimension, cellInitializer);
			CellLength = sizeLength;
			// This is the cell diagonal: a length of 2 gives about 2.83.
			CellDiameter = sizeLength * (float)System.Math.Sqrt(2);
		}

		private void InitializeGrid(IntVector2D dimension, Func<IntVector2D, int, T> cellInitializer)
		{
			mDimension = dimension;
			mCells = new T[dimension.X * dimension.Y];

			for (int y = 0; y < dimension.Y; y++)
			{
				for (int x = 0; x < dimension.X; x++)
				{
					IntVector2D p = new IntVector2D(x, y);
					int index = IndexOf(p);
					// The initializer receives the position first and the key second, and key and
					// index are always equal.
					mCells[index] = cellInitializer.Invoke(p, index);
				}
			}
		}

		/// <summary>
		/// Retrieves the amount of cells along the x-coordinate-axis.
		/// </summary>
		public int Width
		{
			get
			{
				return mDimension.X;
			}
		}

		/// <summary>
		/// Retrieves the amount of cells along the z-coordinate-axis.
		/// </summary>
		public int Height
		{
			get
			{
				return mDimension.Y;
			}
		}

		public IntVector2D Dimension
		{
			get
			{
				return mDimension;
			}
		}

		/// <summary>
		/// Retrieves the cell on the given position.
		/// </summary>
		/// <param name="x">X-Coordinate of that cell (starting from 0)</param>
		/// <param name="y">Y-Coordinate of that cell (starting from 0)</param>
		/// <returns></returns>
		public T this[int x, int y]
		{
			get { return GetCell(x, y); }
		}

		public T GetCell(int x, int y)
		{
			return GetCell(new IntVector2D(x, y));
		}

		public T GetCell(int key)
		{
			// The null check rejects slots for which the initializer returned null.
			if (key < 0 || key >= mCells.Length || mCells[key] == null)
				throw new ArgumentOutOfRangeException("key", key, "Argument 'key' is out of range.");

			return mCells[key];
		}

		public T GetCell(IntVector2D position)
		{
			if (!IsPositionOnGrid(position.X, position.Y))
				throw new PositionNotOnGridException(position, mDimension);

			return mCells[IndexOf(position)];
		}

		private int IndexOf(IntVector2D position)
		{
			// Row-major indexing: with width 10, cell (3,2) has index 2*10+3 = 23.
			return mDimension.X * position.Y + position.X;
		}

		/// <summary>
		///     Determines whether a position given by its components falls onto the grid.
		/// </summary>
		/// <param name="x">The x component of the position.</param>
		/// <param name="y">The y component of the position.</param>
		/// <returns>True if the position is on the grid, else otherwise.</returns>
		public bool IsPositionOnGrid(int x, int y)
		{
			return x < mDimension.X && x >= 0 && y < mDimension.Y && y >= 0;
		}

		/// <summary>
		///     Maps the cell-based coordinates to world coordinates: the center of the cell, offset by the grid's origin.
		/// </summary>
		/// <param name="x">The x coordinate of the cell. (starts at 0)</param>
		/// <param name="y">The z coordinate of the cell. (starts at 0)</param>
		/// <returns>The world position of the cell's center.</returns>
		public Vector2D MapCellToWorldCoordinates(int x, int y)
		{
			return Origin + MapCellToObjectCoordinates(x, y);
		}

		/// <summary>
		/// DO NOT USE!
		/// Maps a position represented in cells (e.g. [20,12]) to the corresponding world position inside a cell.
		/// </summary>
		/// <param name="x">The X coordinate of the cell.</param>
		/// <param name="y">The Y coordinate of the cell.</param>
		/// <returns>A vector containing the object coordinates in this grid.</returns>
		public Vector2D MapCellToObjectCoordinates(int x, int y)
		{
			// This is the cell center: with CellLength 2, cell (3,1) maps to (7,3).
			return new Vector2D(x + 0.5f, y + 0.5f) * CellLength;
		}

		/// <summary>
		/// Maps the given position in world-coordinates to the resepective cell-coordinates.
		/// </summary>
		/// <param name="coordinates">The world coordinates.</param>
		/// <returns>The cell coordinates.</returns>
		public IntVector2D MapToCellCoordinates(Vector2D coordinates)
		{
			// Flooring rounds toward negative infinity. With CellLength 2, x=5 maps to 2, and x=-1 maps
			// to -1. The result is not checked against the grid bounds. Like Origin, a missing
			// source is treated as (0,0).
			Vector2D origin = Origin;
			return new IntVector2D((int)System.Math.Floor((coordinates.X - origin.X) / CellLength), (int)System.Math.Floor((coordinates.Y - origin.Y) / CellLength));
		}

		public IEnumerator<T> GetEnumerator()
		{
			// Enumeration follows key order: row by row, x fastest.
			return ((IEnumerable<T>)mCells).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
