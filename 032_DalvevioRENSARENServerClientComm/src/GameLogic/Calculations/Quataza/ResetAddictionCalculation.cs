using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Resets the addiction for an ailment by going back to the initial state of the affliction.
    /// This will also reset the condition timers of the affliction.
    /// </summary>
    public class ResetAddictionCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Only the first component matching this id is reset; if none match, nothing happens.
        /// </summary>
        public int AddictionAfflictionId { get; set; }

        [UsedImplicitly]
        public ResetAddictionCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The id is copied into the result at generation time.
            return new ResetAddictionCalculationResult(entity, AddictionAfflictionId);
        }
    }
}
