/*
 * Source-level form of the break check. It queues a source result whose Condition is tested
 * against the captured activity parameters only when the result is applied, so a false outcome
 * stops the rest of the chain.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ConditionalBreakSourceCalculation : ASourceCalculation
    {
        public ISourceCondition Condition { get; set; }
        
        [UsedImplicitly]
        public ConditionalBreakSourceCalculation()
        {
        }
        
        public override void ApplyTo(ActivityParameters activityContext)
        {
            activityContext.ResultBuilder.AddSourceResult(new ConditionalBreakCalculationResult(
                () => Condition.IsFulfilledBy(activityContext)));
        }
    }
}
