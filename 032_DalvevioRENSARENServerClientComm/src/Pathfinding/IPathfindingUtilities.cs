/*
 * Tests whether a distance is reachable within a movement range.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IPathfindingUtilities
	{
		bool IsDistanceReachable(float distance, float movementRange);
	}
}
