/*
 * Produces a RemoveAllStatusEffectsCalculationResult for each entity, and the status effect
 * components are removed when that result is applied. The calculation has no settable parameters,
 * so it behaves the same wherever it is configured.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Removes all status effects from target
    /// </summary>
    public class RemoveAllStatusEffectsCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public RemoveAllStatusEffectsCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Only the entity is handed over, and calculationParameters are not used.
            return new RemoveAllStatusEffectsCalculationResult(entity);
        }
    }
}
