/*
 * A single grid cell, created with only its id and position and then filled in by Import from its
 * serialized form. Import resolves each outgoing link against the owning grid, so it must run
 * after the grid has created all of its cells.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class GameGridCell : IGameGridCell, IGridCell
	{
		private IGameGrid mGameGrid;

		public IntVector2D Position { get; }

		public Vector3D Normal { get; private set; }

		public int Id { get; }

		public float Height { get; private set; }

		public IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; private set; }

		public IEnumerable<IGameGridLink> Links { get; private set; }

		public Dictionary<DirectionType, float> CellHeights { get; private set; }

		public TailsType AudioEnvironment { get; private set; }

		public CellWalkableType Walkability { get; private set; }

		public GameGridCell(int id, IntVector2D position)
		{
			Id = id;
			Position = position;
			// Until Import runs, Links is empty while CellHeights and LineOfSightHeightData stay
			// null.
			Links = new IGameGridLink[0];
		}

		public void Import(IGameGrid grid, Cell serializableCell)
		{
			Height = serializableCell.Height;
			// Data missing from the serialized cell becomes empty height data, so readers never
			// get null after Import.
			LineOfSightHeightData = serializableCell.LineOfSightData ?? new HeightData<CellLoSBlockingType>();
			// Set before the links are built, because the lambda below reads this field.
			mGameGrid = grid;
			Normal = new Vector3D(serializableCell.Normal.X, serializableCell.Normal.Y, serializableCell.Normal.Z);
			// ToArray builds and resolves every link right away. A lazy query would create new
			// GameGridLink objects each time Links was enumerated.
			Links = serializableCell.Links.Select(delegate (Link n)
			{
				GameGridLink gameGridLink = new GameGridLink();
				gameGridLink.Import(mGameGrid, n);
				return gameGridLink;
			}).ToArray();
			// Dictionary.Add throws if the serialized cell lists the same direction twice.
			CellHeights = new Dictionary<DirectionType, float>(DirectionTypeEqualityComparer.Instance);
			foreach (DirectionalOffsetCellHeight cellHeight in serializableCell.CellHeights)
			{
				CellHeights.Add(cellHeight.Direction, cellHeight.Height);
			}
			AudioEnvironment = serializableCell.AudioEnvironment;
			Walkability = serializableCell.Walkability;
		}
	}
}
