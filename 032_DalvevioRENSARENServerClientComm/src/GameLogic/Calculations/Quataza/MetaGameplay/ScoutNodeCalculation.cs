/*
 * Turns each entity that the shared entity calculation passes in into a
 * ScoutNodeCalculationResult, which scouts that node and whatever occupies it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ScoutNodeCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new ScoutNodeCalculationResult(entity);
        }
    }
}
