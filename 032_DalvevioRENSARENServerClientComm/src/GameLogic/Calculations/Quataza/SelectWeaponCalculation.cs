/*
 * Produces one SelectWeaponCalculationResult for each processed entity; it has no settings and
 * reads nothing from the calculation parameters, so all of its behavior is in the result type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SelectWeaponCalculation : ASharedEntityCalculation
    {
        public SelectWeaponCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new SelectWeaponCalculationResult(entity);
        }
    }
}
