/*
 * Runtime grid that, on top of coordinate mapping, offers cell lookup by position, dimensions,
 * adding tile status effects and listing every cell position.
 */
using RENSAREN.Core.Compability.Interfaces;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface IRuntimeGrid: IGridCoordinateMapper
	{
		IRuntimeGridCell this[IntVector2D position] { get; }
		IntVector2D GridDimensions { get; }
		void AddTileStatusEffect(IntVector2D position, TileStatusEffect tileStatusEffect);
		IEnumerable<IntVector2D> GetAllCellPositions();
	}
}
