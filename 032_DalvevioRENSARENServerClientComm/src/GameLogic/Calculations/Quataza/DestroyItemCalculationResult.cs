/*
 * Destroys a given amount of an item entity through the inventory system when applied. The item's
 * own OwnerComponent decides which entity the item is removed from, and the result's target is
 * used only when the item has no such component.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DestroyItemCalculationResult : ACalculationResult {
        private readonly int mAmount;
        private readonly Entity mItem;

        public DestroyItemCalculationResult(Entity target, Entity item, int amount = 1)
            : base(target) {
            mItem = item;
            mAmount = amount;
        }

        // --- ACalculationResult implementation

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            OwnerComponent ownerComponent;
            Entity owner = null;
            // The owner recorded on the item takes precedence over Target, so the item is removed
            // from the holder the item names.
            if (mItem.TryGetComponent(out ownerComponent)) {
                owner = ownerComponent.Owner;
            }
            else {
                owner = Target;
            }

            // The amount defaults to 1, and DestroyItemCalculation always passes 1.
            gameworldInstance.MetaSystemsContext.InventorySystem.DestroyItemFromEntity(mItem, owner, mAmount);

            return ControlFlowResult.Continue;
        }
    }
}
