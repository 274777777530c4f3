using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <summary>
    /// Set quantity calculation result for the smallest item.
    /// </summary>
    public class SetQuantityOfSmallestItemCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Status value parameter holding the item quantity.
        /// </summary>
        private const int QuantityStatusValueParameter = 262145;

        /// <summary>
        /// Item quantity.
        /// </summary>
        private int mQuantity;

        /// <summary>
        /// Item id.
        /// </summary>
        private int mItemId;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetQuantityOfSmallestItemCalculationResult"/> class.
        /// </summary>
        /// <param name="target">The entity holding the inventory.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="quantity">The quantity.</param>
        public SetQuantityOfSmallestItemCalculationResult(Entity target, int itemId, int quantity) : base(target)
        {
            // The quantity is stored as given. No range check is made here for zero or negative
            // quantities.
            mItemId = itemId;
            mQuantity = quantity;
        }

        /// <summary>
        /// Gets the item quantity.
        /// </summary>
        private float GetItemQuantity(Entity item)
        {
            // Items without the quantity status value count as 1. The cast truncates, so a stored
            // 2.7 orders as 2.
            return (int)item.GetStatusValueOrDefault(QuantityStatusValueParameter, 1f);
        }

        /// <summary>
        /// Applies the logic state changes.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Every early exit below returns Continue, so a missing inventory or item never stops
            // the flow.
            var result = new LogicStateResult { Result = ControlFlowResult.Continue };
            SlotsComponent slots;
            if (!Target.TryGetComponent(out slots))
            {
                return result;
            }

            var inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;
            IStatusValueSystem statusValueSystem = gameworldInstance.MetaSystemsContext.StatusValueSystem;
            // The query is materialised once, so the empty check, the first item and the ordering
            // all work on the same snapshot.
            var itemsMatchingId = inventorySystem.GetItemsById(mItemId, slots).ToList();

            if (!itemsMatchingId.Any())
            {
                return result;
            }

            var firstItem = itemsMatchingId.First();
            // Only the first match is checked for stackability. The remaining matches are assumed
            // to be the same kind.
            if (!inventorySystem.IsStackableItem(firstItem))
            {
                return result;
            }

            // OrderBy is stable, so among stacks of equal quantity the first match in inventory
            // order is the one changed. For example, quantities 5, 2, 2 select the first 2.
            var smallestItem = itemsMatchingId.OrderBy(GetItemQuantity).FirstOrDefault();

            // The quantity is set, not added. Only one stack is changed, even when several stacks
            // match.
            statusValueSystem.SetModifiedValue(smallestItem, QuantityStatusValueParameter, mQuantity);
            return result;
        }
    }
}
