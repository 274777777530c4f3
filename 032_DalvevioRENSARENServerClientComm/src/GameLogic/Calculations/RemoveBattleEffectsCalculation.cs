/*
 * Emits, for each entity it is given, a result that strips status effects marked to end with
 * battle. It reads nothing from the parameters and has no settings of its own.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class RemoveBattleEffectsCalculation : ASharedEntityCalculation
    {
        [ReSharper.UsedImplicitlyAttribute]
        public RemoveBattleEffectsCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new RemoveBattleEffectsCalculationResult(entity);
        }
    }
}
