/*
 * Gives an entity an item whose id and amount come from the source workspace's trigger activity
 * context. RequiredContextEntries declares both entries. GenerateMultipleCalculationResults reads
 * them and yields up to three results in this order: create the item, set the quantity through
 * SetQuantityOfSmallestItemCalculationResult, and select a hand item when the new item is not
 * equipped in hand.
 */
using System.Collections.Generic;
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {

    public class GiveItemFromContextCalculation : ASharedEntityCalculation {

        public bool EquipInHand { get; set; }
        /// <summary>
        /// fsIgnore keeps this computed list out of FullSerializer output.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries {
            get {
                yield return ContextEntries.JanItemId;
                yield return ContextEntries.JanItemAmount;
            }
        }

        [UsedImplicitly]
        public GiveItemFromContextCalculation() {
        }

        // --- ASharedEntityCalculation implementation

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity) {
            var workspaceContext = calculationParameters.SourceWorkspace.TriggerActivityContext;
            // Stays 0 when the amount entry is absent, which skips the quantity result below.
            int amountOfItems = 0;

            if (workspaceContext.HasNumber(ContextEntries.JanItemAmount)) {
                amountOfItems = workspaceContext.GetNumberAsInt(ContextEntries.JanItemAmount);
            }

            int itemId = workspaceContext.GetNumberAsInt(ContextEntries.JanItemId);

            // An item id of 0 yields no results at all.
            if (itemId != 0) {
                yield return new CreateItemInInventoryCalculationResult(entity, itemId, false, EquipInHand, null);
                // Only a positive amount adds the quantity result; for example, an amount of 5
                // yields it with 5, while 0 or less leaves the created item unchanged.
                if (amountOfItems > 0) {
                    yield return new SetQuantityOfSmallestItemCalculationResult(entity, itemId, amountOfItems);
                }
                // When the item is not equipped in hand, a selection result is yielded after the
                // creation result, so that selection comes later in the sequence.
                if (!EquipInHand) {
                    yield return new SelectAnyItemIfAvailableCalculationResult(entity);
                }
            }
        }
    }
}
