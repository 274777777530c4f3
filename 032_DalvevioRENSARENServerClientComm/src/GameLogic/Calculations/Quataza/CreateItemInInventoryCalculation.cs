/*
 * Turns one configured item grant into one CreateItemInInventoryCalculationResult per unit of
 * Amount. Each result receives the same item id and fallback flag.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class CreateItemInInventoryCalculation : ASharedEntityCalculation {
        public int ItemId { get; set; }
        public int Amount { get; set; } = 1;

        /// <summary>
        /// Passed as the result's addToNodeInventoryIfFull argument. Equipping and required-item
        /// refunds are left at their defaults.
        /// </summary>
        public bool CreateInGroupInventoryIfFull = false;

        [UsedImplicitly]
        public CreateItemInInventoryCalculation() {

        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity) {
            //Spawn x times depending on Amount
            for (var z = 0; z < Amount; z++)
            {
                // Each result creates a single item. With Amount 3, three independent results are
                // yielded. With Amount 0 or less, nothing is yielded.
                yield return new CreateItemInInventoryCalculationResult(entity, ItemId, CreateInGroupInventoryIfFull);
            }
        }
    }
}
