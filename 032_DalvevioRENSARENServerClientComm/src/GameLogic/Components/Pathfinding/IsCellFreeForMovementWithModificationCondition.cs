/*
 * Accepts a grid cell for a path only when the cell is not blocked for movement of the stored
 * source entity under the stored modification condition; both are fixed at construction and reused
 * for every cell tested.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class IsCellFreeForMovementWithModificationCondition : ICellValidCondition
    {
        private readonly Entity mSource;
        private readonly IModificationApplicableCondition mCondition;

        public IsCellFreeForMovementWithModificationCondition(Entity source, IModificationApplicableCondition condition)
        {
            mSource = source;
            mCondition = condition;
        }

        public bool IsFulfilledBy(IRuntimeGridCell testee)
        {
            return !testee.IsBlockedForMovement(mSource, mCondition);
        }
    }
}
