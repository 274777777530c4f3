/*
 * Produces three results for each entity, in order: concealment is set off, the entity's detection
 * is updated, then a result is added that re-enables concealment when the entity is undetected. It
 * overrides the multiple-result hook rather than GenerateCalculationResult.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TemporaryDisableConcealmentCalculation : ASharedEntityCalculation
    {
        public TemporaryDisableConcealmentCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            return new ICalculationResult[]
            {
                new SetConcealmentCalculationResult(entity, false, false),
                new UpdateEntityDetectionCalculationResult(entity),
                new EnableConcealmentWhenUndetectedCalculationResult(entity),
            };
        }
    }
}
