/*
 * Rates a found path against a movement range and expresses the outcome as a GameworldActionType.
 */
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IPathCostEvaluation
	{
		GameworldActionType GetCost(IPathResult path, int movementRange);
	}
}
