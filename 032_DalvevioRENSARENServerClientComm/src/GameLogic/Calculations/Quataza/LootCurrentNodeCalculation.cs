/*
 * Yields exactly one CreateItemInInventoryCalculationResult for the entity, with template id 0 and
 * the result's default arguments.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class LootCurrentNodeCalculation : ASharedEntityCalculation {
        #region Initialization & Construction

        public LootCurrentNodeCalculation() {
        }

        #endregion
        #region Overrides

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity) {
            var nodeGraphSystem = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem;

            {
                // Default arguments mean no fallback inventory, no equipping in hand and no
                // required-item list.
                yield return new CreateItemInInventoryCalculationResult(entity, 0);
            }
        }

        #endregion
    }
}
