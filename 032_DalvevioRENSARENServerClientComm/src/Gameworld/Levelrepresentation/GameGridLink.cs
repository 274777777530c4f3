/*
 * One connection from a cell to a neighbouring cell, with the movement, cover, concealment and
 * height data read from its serialized Link. Import has to run after the target cell exists in the
 * grid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class GameGridLink : IGameGridLink
	{
		public IGameGridCell Cell { get; private set; }

		public CellCoverType CoverType { get; private set; }

		public CellWalkableType WalkableType { get; private set; }

		public CellConcealmentType ConcealmentType { get; private set; }

		public CellCutCornerType CutCornerType { get; private set; }

		public DirectionType Direction { get; private set; }

		public HeightConquerType HeightConquer { get; private set; }

		public IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; private set; }

		public float Height { get; private set; }

		public float ClosestHeightToFromCellHeight { get; private set; }

		public float ConcealmentHeight { get; private set; }

		public void Import(IGameGrid grid, Link serializableLink)
		{
			// Through GenericGrid.GetCell(int), an id outside the cell array (including a negative
			// one) gives null here, while an id inside the array whose slot is empty throws.
			Cell = grid.GetCellByKey(serializableLink.CellId);
			CoverType = serializableLink.CoverType;
			WalkableType = serializableLink.WalkableType;
			ConcealmentType = serializableLink.Concealment;
			CutCornerType = serializableLink.CutCorner;
			Direction = serializableLink.Direction;
			Height = serializableLink.Height;
			ClosestHeightToFromCellHeight = serializableLink.ClosestHeightToFromCellHeight;
			HeightConquer = serializableLink.HeightConquer;
			// Data missing from the serialized link becomes empty height data, the same as in
			// GameGridCell.
			LineOfSightHeightData = serializableLink.LineOfSightData ?? new HeightData<CellLoSBlockingType>();
			ConcealmentHeight = serializableLink.ConcealmentHeight;
		}
	}
}
