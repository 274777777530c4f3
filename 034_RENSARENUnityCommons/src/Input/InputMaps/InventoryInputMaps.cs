/*
 * InputMap definitions for inventory screens, built like the other map sets from a name and a list
 * of category ids.
 */
namespace RENSAREN.UnityCommons.Input.InputMaps
{
    public static class InventoryInputMaps
    {
        /// <summary>
        /// Inventory and InventoryTrade share the cancel, loot-bag and inventory actions, and
        /// differ only in pickup versus trade loot.
        /// </summary>
        public static InputMap Inventory = new InputMap("Inventory")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.CancelAbility,
                (int) InputCategories.CategoryActions.LootBagAction,
                (int) InputCategories.CategoryActions.InventoryAction,
                (int) InputCategories.CategoryActions.PickupItemAction
            }
        };

        public static InputMap InventoryTrade = new InputMap("InventoryTrade")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.CancelAbility,
                (int) InputCategories.CategoryActions.LootBagAction,
                (int) InputCategories.CategoryActions.InventoryAction,
                (int) InputCategories.CategoryActions.TradeLootButton
            }
        };

        /// <summary>
        /// Resting drops the loot bag but holds both pickup and trade loot, plus world-map
        /// inventory.
        /// </summary>
        public static InputMap Resting = new InputMap("Resting")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.CancelAbility,
                (int) InputCategories.CategoryActions.InventoryAction,
                (int) InputCategories.CategoryActions.PickupItemAction,
                (int) InputCategories.CategoryActions.WorldMapInventory,
                (int) InputCategories.CategoryActions.TradeLootButton
            }
        };

        /// <summary>
        /// While an item is picked, only the hold-lock and inventory actions remain. CancelAbility
        /// is absent here and in SplitItem, which carries its own single category.
        /// </summary>
        public static InputMap PickedItem = new InputMap("PickedItem")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.LockItemHold,
                (int) InputCategories.CategoryActions.InventoryAction
            }
        };

        public static InputMap SplitItem = new InputMap("SplitItem")
        {
            RewiredCategoryIds =
            {
                (int) InputCategories.CategoryActions.SplitItem
            }
        };

    }
}
