/*
 * Wraps the entity passed to GenerateCalculationResult in a DeselectWeaponCalculationResult; the
 * calculation has no settings of its own, so the result depends on that entity alone.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DeselectWeaponCalculation : ASharedEntityCalculation
    {
        public DeselectWeaponCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DeselectWeaponCalculationResult(entity);
        }
    }
}
