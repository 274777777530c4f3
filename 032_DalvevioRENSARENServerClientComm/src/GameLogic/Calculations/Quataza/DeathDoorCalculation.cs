/*
 * Wraps each entity in a DeathDoorCalculationResult along with the calculation's random number
 * generator.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DeathDoorCalculation : ASharedEntityCalculation
    {
        public DeathDoorCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The third constructor argument is always passed as null from this calculation.
            return new DeathDoorCalculationResult(entity, calculationParameters.RandomNumberGenerator, null);
        }
    }
}
