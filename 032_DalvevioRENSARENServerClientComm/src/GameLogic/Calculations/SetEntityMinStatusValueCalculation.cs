/*
 * Emits, for each entity, a result that sets the minimum of the configured status value to
 * NewValue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetEntityMinStatusValueCalculation : ASharedEntityCalculation
    {
        public int StatusValueId { get; set; }

        public int NewValue { get; set; }

        [ReSharper.UsedImplicitlyAttribute]
        public SetEntityMinStatusValueCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // NewValue is an int here but widens implicitly to the result's float parameter, so 5
            // arrives as 5.0.
            return new SetEntityMinStatusValueCalculationResult(entity, StatusValueId, NewValue);
        }
    }
}
