/*
 * Changes a status value of the entity's currently selected item, not of the entity itself, by the
 * fixed Amount.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyWeaponStatusValueByAmount: ASharedEntityCalculation
    {
        public int StatusValue { get; set; }

        public float Amount { get; set; }

        [UsedImplicitly]
        public ModifyWeaponStatusValueByAmount()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The selected item becomes the result's target, so the change is skipped when that
            // item does not carry the status value.
            return new ModifyEntityStatusValueCalculationResult(entity.GetComponent<CurrentSelectedItemComponent>().Entity, StatusValue, Amount);
        }
    }
}
