/*
 * Emits, for each entity, a result carrying the configured State for the rage animator change; no
 * parameters are read.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetRageStateCalculation : ASharedEntityCalculation
    {
        public bool State { get; set; }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
        {
            return new SetRageStateCalculationResult(entity, State);
        }
    }
}
