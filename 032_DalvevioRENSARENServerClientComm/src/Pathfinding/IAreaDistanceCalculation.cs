/*
 * Computes a float distance between two integer grid positions.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IAreaDistanceCalculation
	{
		float CalculateDistance(IntVector2D from, IntVector2D to);
	}
}
