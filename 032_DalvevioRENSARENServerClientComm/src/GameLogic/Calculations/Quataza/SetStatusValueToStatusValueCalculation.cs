/*
 * Copies one status value into another on the same entity. It reads AmountStatusValueId from the
 * entity's StatusValueContainer, using 0 when that id is absent, and returns a result that later
 * writes the amount to StatusValueId.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetStatusValueToStatusValueCalculation : ASharedEntityCalculation
    {
        public int StatusValueId { get; set; }
        public int AmountStatusValueId { get; set; }

        protected override ICalculationResult GenerateCalculationResult( ICalculationParameters parameters, Entity entity )
        {
            // An entity without a container yields no result at all, rather than a write of 0.
            if ( entity.GetComponent<StatusValueContainer>() is StatusValueContainer statusValues )
            {
                var amount = statusValues.GetByIdOrReturnDefault( AmountStatusValueId, 0f );
                return new SetStatusValueToStatusValueCalculationResult( entity, StatusValueId, amount );
            }

            return null;
        }
    } 
} 
