/*
 * Works out movement costs for an entity along a path after a given number of steps taken, through
 * an action cost evaluator. One method returns the cost as an int, and the other subtracts it and
 * reports success.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public interface IMovementCostSubtractor
    {
        bool SubtractCostsFromPath(Entity entity, IActionCostEvaluator evaluator, IPathResult path, int stepsMade);
        int CalculateCosts(Entity entity, IActionCostEvaluator evaluator, IPathResult path, int stepsMade);
    }
}
