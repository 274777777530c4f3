/*
 * Passes the configured CanBreakOthersConcealment flag into a
 * ChangeCanBreakConcealementCalculationResult for each entity. The change itself happens when that
 * result is applied, not here.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Sets whether the entity can break the concealment of other entities.
    /// </summary>
    public class ChangeCanBreakConcealmentCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Passed through unchanged, whether true or false. The calculation parameters are not
        /// consulted.
        /// </summary>
        public bool CanBreakOthersConcealment { get; set; }

        [UsedImplicitly]
        public ChangeCanBreakConcealmentCalculation() { }

        protected override ICalculationResult  GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new ChangeCanBreakConcealementCalculationResult(entity, CanBreakOthersConcealment);
        }
    }
}
