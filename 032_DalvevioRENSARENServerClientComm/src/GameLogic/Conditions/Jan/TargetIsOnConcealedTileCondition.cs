/*
 * Looks at the grid cell at the activity's original target position and passes when all four
 * cardinal sides have a concealment type other than None. It needs a target entity and a position
 * on the runtime grid, and fails otherwise.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the target is concealed on all four sides
    /// </summary>
    public class TargetIsOnConcealedTileCondition : ASourceCondition {
        public TargetIsOnConcealedTileCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            if (context.EntityForTargetSelection==null) {
                return false;
            }

            IntVector2D targetPosition = context.OriginalTargetPosition;
            IRuntimeGrid grid = context.GameworldInstance.RuntimeGrid;

            if(!grid.IsPositionOnGrid(targetPosition)){
                return false;
            }

            IRuntimeGridCell cell = grid[targetPosition];

            int numberOfSidesConcealed = 0;

            Array directions = Enum.GetValues(typeof(DirectionType));
            // Walks the first eight DirectionType values in declaration order and skips all but
            // North, East, South and West, so diagonals never count; GetValue throws if the enum
            // has fewer than eight values.
            for (int i = 0; i < 8; ++i) {
                DirectionType direction = (DirectionType) directions.GetValue(i);

                if (direction != DirectionType.East
                    && direction != DirectionType.North
                    && direction != DirectionType.South
                    && direction != DirectionType.West
                    ) {
                    continue;
                }

                CellConcealmentType concealmentType = cell.GetConcealment(direction);

                if (concealmentType != CellConcealmentType.None) {
                    numberOfSidesConcealed++;
                }
            }

            // For example, concealment on North, East and South but None on West gives 3, so the
            // condition fails.
            if (numberOfSidesConcealed == 4) {
                return true;
            }

            return false;
        }
    }
}
