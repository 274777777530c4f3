/*
 * Runtime state of grid cells: which cells are locked, the entity at a cell, and tile status
 * effects added and read per position.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface IDynamicGridInformation
	{
		IEnumerable<IntVector2D> GetLockedCells();
		object GetEntityAt(IntVector2D position);
		void AddTileStatusEffect(IntVector2D position, TileStatusEffect statusEffect);
		IEnumerable<TileStatusEffect> GetStatusEffectsAt(IntVector2D position);
	}
}
