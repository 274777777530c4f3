/*
 * Passes when the source entity is among the entities standing on the target position. Positions
 * off the runtime grid fail first, so the entity lookup only runs for positions on the grid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetsPositionIsSourceSourceCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            if (!context.GameworldInstance.RuntimeGrid.IsPositionOnGrid(context.TargetPosition))
            {
                return false;
            }

            if (context.GameworldInstance.RuntimeGrid.GetEntitiesFromPosition(context.TargetPosition)
                .Contains(context.Source))
            {
                return true;
            }

            return false;
        }
    }
}
