/*
 * Passes when the source workspace's movement path is non-empty and its cost fits within the fixed
 * movement range of the locomotion parameters in use.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class PathCostEqualOrLowerFixedMovementRange : ASourceCondition
    {
        public PathCostEqualOrLowerFixedMovementRange() : base()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var path = context.SourceWorkspace.MovementPath;  
            // Equality passes, so cost 5 with range 5 is allowed. An empty path fails regardless
            // of its cost.
            return context.SourceWorkspace.MovementPath.MovementCost <= context.SourceWorkspace.UsedLocomotionParameters.FixedMovementRange && !path.IsEmpty();
        }
    }
}
