/*
 * Creates a RestoreOriginalOwnerCalcuationResult for the entity it is given; the calculation holds
 * no settings of its own.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RestoreOriginalOwnerCalcuation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public RestoreOriginalOwnerCalcuation()
        {}

        /// <summary>
        /// calculationParameters is not read here; only the entity is passed to the result.
        /// </summary>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new RestoreOriginalOwnerCalcuationResult(entity);
        }
    }
}
