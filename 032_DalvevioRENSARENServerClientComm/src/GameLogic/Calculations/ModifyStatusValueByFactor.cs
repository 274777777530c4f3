/*
 * Scales one status value of an entity by Factor and returns a result that sets the value to the
 * product.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyStatusValueByFactor: ASharedEntityCalculation
    {
        public int StatusValue { get; set; }

        public float Factor { get; set; }

        [UsedImplicitly]
        public ModifyStatusValueByFactor()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The entity must carry a StatusValueContainer for this lookup.
            var statusValue = entity.GetComponent<StatusValueContainer>().GetById(StatusValue);
            // The value is read when the result is generated. For example, a value of 40 with
            // Factor 0.5 gives a result that sets it to 20.
            var newValue = Factor * statusValue.Value;

            return new SetEntityStatusValueCalculationResult(entity, StatusValue, newValue);
        }
    }
}
