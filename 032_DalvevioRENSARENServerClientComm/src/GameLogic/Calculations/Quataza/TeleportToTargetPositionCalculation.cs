/*
 * Gives the entity a TeleportToTargetPositionCalculationResult carrying either the current target
 * position from the parameters or, when UseOriginalTargetPosition is set, the original target
 * position instead.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TeleportToTargetPositionCalculation : ASharedEntityCalculation
    {
        public bool UseOriginalTargetPosition { get; set; }

        [UsedImplicitly]
        public TeleportToTargetPositionCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new TeleportToTargetPositionCalculationResult(entity, UseOriginalTargetPosition ? calculationParameters.OriginalTargetPosition : calculationParameters.TargetPosition);
        }
    }
}
