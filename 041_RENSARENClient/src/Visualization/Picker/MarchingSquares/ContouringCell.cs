/*
 * Read-only pair of a grid position and a marching-squares cell index, both fixed when the
 * constructor runs.
 */
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
	public struct ContouringCell
	{
		private readonly IntVector2D mPosition;

		private readonly int mCellIndex;

		public IntVector2D Position => mPosition;

		public int CellIndex => mCellIndex;

		public ContouringCell(IntVector2D position, int cellIndex)
		{
			this = default(ContouringCell);
			mPosition = position;
			mCellIndex = cellIndex;
		}
	}
}
