namespace RENSAREN.ServerClientCommons.Interfaces.Pathfinding
{
	using RENSAREN.Core.Compability.Interfaces.Math;

	/// <summary>
	/// Finds the tiles to traverse to get from one point to another.
	/// </summary>
	public interface IPathFinder
	{
		/// <summary>
		/// Finds the path from one point to another, while adhearing to the given range.
		/// </summary>
		/// <param name="from">The starting point.</param>
		/// <param name="to">The ending point.</param>
		/// <param name="movementRange">The movement range.</param>
		/// <returns>The path.</returns>
		IPathResult FindPath(IntVector2D from, IntVector2D to, int movementRange);
	}
}
