/*
 * Produces a RemoveAllAfflictionsCalculationResult for each entity, and the afflictions are
 * removed when that result is applied. The calculation holds no state and takes no settable
 * parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Removes all afflictions from target
    /// </summary>
    public class RemoveAllAfflictionsCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public RemoveAllAfflictionsCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Only the entity is handed over. The calculation parameters play no part in what gets
            // removed.
            return new RemoveAllAfflictionsCalculationResult(entity);
        }
    }
}
