/*
 * For each entity, this generic calculation produces a ComponentsActivationCalculationResult<T>
 * with Procedure.Deactivate. The components of type T are therefore deactivated only when that
 * result is applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DeactivateComponentsCalculation<T> : ASharedEntityCalculation
        where T : IInstantiableComponent
    {
        public DeactivateComponentsCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // T is fixed by the calculation's type argument and is not read from the parameters.
            return new ComponentsActivationCalculationResult<T>(entity, ComponentsActivationCalculationResult<T>.Procedure.Deactivate);
        }
    }
}
