/*
 * Gives an entity's grid cell, view direction, blocked cells and spawn cells, and moves it to a
 * new cell through Update.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface IPositionComponent
	{
		IntVector2D GridPosition { get; }
		IntVector2D ViewDirection { get; }
		IEnumerable<IntVector2D> BlockedGridPositions { get; }
		IEnumerable<IntVector2D> SpawnGridPositions { get; }

		void Update(IntVector2D gripPosition);
	}
}
