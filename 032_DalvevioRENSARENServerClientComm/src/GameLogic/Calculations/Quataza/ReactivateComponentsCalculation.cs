/*
 * Generic shared calculation that, for each entity it is handed, returns a components-activation
 * result for component type T with the Reactivate procedure. The calculation parameters are not
 * read, so the result depends only on the entity and T.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ReactivateComponentsCalculation<T> : ASharedEntityCalculation where T : IInstantiableComponent
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new ComponentsActivationCalculationResult<T>(entity, ComponentsActivationCalculationResult<T>.Procedure.Reactivate);
        }
    }
}
