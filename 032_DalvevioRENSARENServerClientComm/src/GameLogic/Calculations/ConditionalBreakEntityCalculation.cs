/*
 * Queues a break check on the calculation's target entity. The lambda captures the parameters, so
 * Condition is tested against them only when the queued result is applied, not while ApplyTo runs.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ConditionalBreakEntityCalculation : AnEntityCalculation
    {
        public IEntityCondition Condition { get; set; }
        
        [UsedImplicitly]
        public ConditionalBreakEntityCalculation()
        {
        }
        
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            parameters.ResultBuilder.AddEntityResult(parameters.Target, new ConditionalBreakCalculationResult(() => Condition.IsFulfilledBy(parameters)));
        }
    }
}
