/*
 * Emits, for each entity, a result that sets the current tick count of status effects with
 * StatusEffectId to Value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetStatusEffectCurrentTickCalculation : ASharedEntityCalculation
    {
        public int StatusEffectId { get; set; }

        /// <summary>
        /// Replaces the count outright; it is not added to the existing tick count.
        /// </summary>
        public int Value { get; set; }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
        {
            return new SetStatusEffectCurrentTickCalculationResult(entity, StatusEffectId, Value);
        }
    }
}
