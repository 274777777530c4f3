/*
 * Presents a GenericGrid of GameGridCell objects through the IGameGrid interface, forwarding size,
 * lookup and coordinate mapping to it. The inner grid exists only after Initialize or Import has
 * run, so every other member needs one of them first. Import builds every cell before it fills any
 * of them. As a result, links read from the data can resolve any neighbour id through
 * GetCellByKey.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Wrapper;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class GameGrid : IGameGrid, IEnumerable<IGameGridCell>, IEnumerable
	{
		/// <summary>
		/// Gives the inner grid a source whose position is always zero, so the world origin of the
		/// grid sits at (0,0).
		/// </summary>
		private class FakeSource : IWorldPositionSource
		{
			public Vector2D WorldPosition => Vector2D.Zero;
		}

		private GenericGrid mGrid;

		public float CellLength => mGrid.CellLength;

		public IntVector2D Dimension => mGrid.Dimension;

		public IGameGridCell this[IntVector2D position] => mGrid.GetCell(position);

		public IEnumerator<IGameGridCell> GetEnumerator()
		{
			// Each cell is cast to its interface as the grid is enumerated, so the cells come back
			// in row-major order.
			return mGrid.Select((GameGridCell c) => (IGameGridCell)c).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// The key is the row-major index that Initialize also uses as the cell Id.
		/// </summary>
		public IGameGridCell GetCellByKey(int key)
		{
			return mGrid.GetCell(key);
		}

		public bool IsPositionOnGrid(IntVector2D position)
		{
			return mGrid.IsPositionOnGrid(position.X, position.Y);
		}

		public Vector2D MapCellToWorldCoordinates(IntVector2D coordinates)
		{
			return mGrid.MapCellToWorldCoordinates(coordinates.X, coordinates.Y);
		}

		public IntVector2D MapToCellCoordinates(Vector2D coordinates)
		{
			return mGrid.MapToCellCoordinates(coordinates);
		}

		public IGameObstacleThresholds ObstacleThresholds => mGrid.Thresholds;

		/// <summary>
		/// innerRadius becomes the length of one cell side in the inner grid. Each cell gets its
		/// row-major index as its Id.
		/// </summary>
		public void Initialize(IntVector2D dimension, float innerRadius, ObstacleThresholds thresholds)
		{
			mGrid = new GenericGrid(dimension, innerRadius, thresholds, (IntVector2D p, int k) => new GameGridCell(k, p))
			{
				Source = new FakeSource()
			};
		}

		public void Import(Grid serializableGrid)
		{
			// Replaces the thresholds on the passed-in object with a new ObstacleThresholds, so
			// the grid never uses whatever thresholds the serialized grid held.
			serializableGrid.Thresholds = new ObstacleThresholds();
			Initialize(new IntVector2D(serializableGrid.Width, serializableGrid.Height), serializableGrid.CellLength, serializableGrid.Thresholds);
			// Runs only after every cell exists, because importing a cell also resolves its links
			// to other cells by id.
			foreach (Cell cell in serializableGrid.Cells)
			{
				mGrid.GetCell(cell.Id).Import(this, cell);
			}
		}
	}
}
