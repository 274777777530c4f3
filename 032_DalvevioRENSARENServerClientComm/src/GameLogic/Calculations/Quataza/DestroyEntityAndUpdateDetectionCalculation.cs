/*
 * For one entity, produces three results in fixed order: deactivate its TileVisibilityComponent,
 * update entity detection for it, then destroy it. Detection is refreshed after the visibility
 * change and before the entity is destroyed.
 */
using System.Collections.Generic;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DestroyEntityAndUpdateDetectionCalculation : ASharedEntityCalculation
    {
        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            // The destroy result stays last, after both results that take the same entity.
            return new ICalculationResult[]
            {
                new ComponentsActivationCalculationResult<TileVisibilityComponent>(entity,
                ComponentsActivationCalculationResult<TileVisibilityComponent>.Procedure.Deactivate),

                new UpdateEntityDetectionCalculationResult(entity),
                new DestroyEntityCalculationResult(entity)
            };
        }
    }
}
