using System;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class PathCostEvaluation : IPathCostEvaluation
    {
        private PathCostEvaluation()
        {
        }

        /// <summary>
        /// Maps a path to a movement action when it needs one movement action and to a full action
        /// (a dash) when it needs two.
        /// </summary>
        public GameworldActionType GetCost(IPathResult path, int movementRange)
        {
            var requiredMovementActions = path.NumberOfRequiredMovementActions(movementRange);
            
            // More than two actions, or an empty path, cannot be paid for, so this throws instead
            // of returning a cost.
            if (requiredMovementActions > 2 || !path.Any())
                throw new InvalidOperationException(
                    $"Movement Range {movementRange} exceeded path length {path.Count()}");

            return requiredMovementActions > 1 ? GameworldActionType.FullAction : GameworldActionType.MovementAction;
        }

        /// <summary>
        /// The type has no state, so one shared instance serves every caller.
        /// </summary>
        public static readonly PathCostEvaluation Instance = new PathCostEvaluation();
    }
}
