/*
 * Applies an entity calculation Times times, each time to one target drawn at random from the
 * activity's target workspaces with the context's random number generator.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    public class RandomTargetCalculation : ASourceCalculation
    {
        [UsedImplicitly]
        public RandomTargetCalculation()
        {
        }

        public int Times { get; set; }

        public AnEntityCalculation InnerCalculation { get; set; }

        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
            // Reads InnerCalculation directly, so it must be set before tooltips are requested.
            get { return InnerCalculation.TooltipRelevantCalculations; }
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // Draws are independent, so a target can be hit repeatedly: with Times 3 and targets A
            // and B the picks could be A, A, B. A Times of zero or less applies nothing.
            for (int i = 0; i < Times; i++)
            {
                var targets = 
                    activityContext.TargetWorkspaces
                    .Select(kvp => kvp.Key)
                    .ToList();

                // The target list is rebuilt each round; if it is empty, the remaining rounds are
                // dropped.
                if (targets.Count == 0)
                {
                    return;
                }
                
                var selectedTarget = activityContext.RandomNumberGenerator.SelectRandomItem(targets);

                InnerCalculation.ApplyTo(new EntityCalculationParameters(selectedTarget, activityContext));
            }
        }
    }
}
