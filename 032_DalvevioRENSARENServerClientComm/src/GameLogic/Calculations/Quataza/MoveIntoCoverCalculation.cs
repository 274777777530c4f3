/*
 * Maps the entity it receives to a MoveIntoCoverCalculationResult for that entity, ignoring the
 * calculation parameters; the cover move itself lives in that result.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class MoveIntoCoverCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public MoveIntoCoverCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new MoveIntoCoverCalculationResult(entity);
        }
    }
}
