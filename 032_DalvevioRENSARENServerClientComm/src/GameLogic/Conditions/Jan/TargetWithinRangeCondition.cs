/*
 * Passes when any cell the target occupies lies within Range of the source's grid position,
 * measured with CalculateCustomDistance. Occupied cells are the target's grid position plus each
 * relative position in its TileOccupationComponent, so a large entity is judged by its nearest
 * cell.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetWithinRangeCondition : AnEntityCondition
    {
        public int Range { get; set; }

        [UsedImplicitly]
        public TargetWithinRangeCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.Target == null)
            {
                return false;
            }
            var targetPosition = context.Target.GetAgentGridPosition();
            TileOccupationComponent tileOccupationComponent = context.Target.GetComponent<TileOccupationComponent>();
            var sourcePosition = context.Source.GetAgentGridPosition();
            return tileOccupationComponent.Occupations.Any(p =>
            {
                // The bound is inclusive: with a Range of 3, a cell at distance 3 passes and one
                // at distance 4 does not. The source's current position is used, not a modified
                // one.
                return Range >= ((IntVector2D)p.RelativePosition + targetPosition).CalculateCustomDistance(sourcePosition);
            });
        }
    }
}
