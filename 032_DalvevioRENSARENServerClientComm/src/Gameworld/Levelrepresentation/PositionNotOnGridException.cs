/*
 * Thrown by GenericGrid.GetCell when a position lies outside the grid, with the position and grid
 * dimension in its message.
 */
using RENSAREN.Core.Compatibility.Math;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class PositionNotOnGridException : Exception
	{
		public PositionNotOnGridException(IntVector2D position, IntVector2D dimension)
			: base($"Position {position} is not on grid (dimension: {dimension}.")
		{
		}
	}
}
