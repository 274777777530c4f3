/*
 * Entity condition that passes when the context's target position lies within Range of the
 * source's grid position, measured by CalculateCustomDistance; the bound is inclusive, so a
 * distance equal to Range passes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class EntityWithinRangeCondition : AnEntityCondition
    {
        public int Range { get; set; }

        [UsedImplicitly]
        public EntityWithinRangeCondition() : base()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            var targetPosition = context.TargetPosition;
            var sourcePosition = context.Source.GetAgentGridPosition();

            return Range >= targetPosition.CalculateCustomDistance(sourcePosition);
        }
    }

}
