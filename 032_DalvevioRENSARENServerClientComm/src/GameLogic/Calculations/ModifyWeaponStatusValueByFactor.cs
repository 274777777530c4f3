/*
 * Scales a status value of the entity's currently selected item by Factor and returns a result
 * that sets the value to the product.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyWeaponStatusValueByFactor: ASharedEntityCalculation
    {
        public int StatusValue { get; set; }

        public float Factor { get; set; }

        [UsedImplicitly]
        public ModifyWeaponStatusValueByFactor()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Reads the item's current value when the result is generated. For example, 12 with
            // Factor 1.5 gives 18. The entity needs a selected item that carries a
            // StatusValueContainer.
            var statusValue = entity.GetComponent<CurrentSelectedItemComponent>().Entity.GetComponent<StatusValueContainer>().GetById(StatusValue);
            var newValue = Factor * statusValue.Value;

            // The result targets the selected item, not the entity the calculation was given.
            return new SetEntityStatusValueCalculationResult(entity.GetComponent<CurrentSelectedItemComponent>().Entity, StatusValue, newValue);
        }
    }
}
