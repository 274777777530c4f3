/*
 * Passes when the current target position, never the original one, is within Range of the source's
 * grid position by CalculateCustomDistance; the comparison is inclusive, so a distance equal to
 * Range passes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetPositionWithinRangeCondition : ASourceCondition
    {
        public int Range { get; set; }

        [UsedImplicitly]
        public TargetPositionWithinRangeCondition() : base()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var targetPosition = context.TargetPosition;
            var sourcePosition = context.Source.GetAgentGridPosition();

            return Range >= targetPosition.CalculateCustomDistance(sourcePosition);
        }
    }
}
