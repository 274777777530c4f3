/*
 * Entity calculation whose multi-result generator yields one null element and nothing else; it
 * reads neither the parameters nor the entity, and as an iterator its body runs only when the
 * caller enumerates the sequence.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class GainIntelCalculation : ASharedEntityCalculation
    {
        #region Construction

        public GainIntelCalculation()
        {
        }

        #endregion

        #region Overrides of ASharedEntityCalculation

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            yield return null;
        }

        #endregion
    }
}
