/*
 * Moves an item entity from a source entity into the target entity's inventory. A stackable item
 * is first merged into a matching stack on the target, and a plain move is the fallback.
 * ApplyLogicStateChanges records in mCouldMoveItem whether the plain move worked, and
 * CreateVisualizationItem reads that flag, so it has to run after the logic step.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class MoveItemFromEntityToEntityCalculationResult : ACalculationResult
    {
        private readonly Entity mItem;
        private readonly Entity mSource;

        /// <summary>
        /// Set only by the plain-move path. It stays false when the item was merged into a stack,
        /// so a merge never queues weapon anchor updates.
        /// </summary>
        private bool mCouldMoveItem;

        public MoveItemFromEntityToEntityCalculationResult(Entity source, Entity item, Entity target) : base(target)
        {
            mSource = source;
            mItem = item;
        }

        #region Overrides of ACalculationResult

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;

            // Merging is only tried for stackable items that already have a mergable stack on the
            // target. Otherwise the code drops through to the plain move.
            if (inventorySystem.IsStackableItem(mItem))
            {
                var mergableStack = inventorySystem.FindMergableStack(Target, mItem);
                if (mergableStack != null)
                {
                    // When the merge succeeds the method returns early and the plain move is
                    // skipped. When it fails the item is moved as a whole instead.
                    if (inventorySystem.MergeItemStacks(mItem, mSource, mergableStack, Target,
                        out var restAmount))
                    {
                        // A quantity of zero or less means the whole stack was absorbed, so the
                        // emptied item is cleared out of the source inventory.
                        if (mItem.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Quantity, 0f) <= 0)
                        {
                            inventorySystem.RemoveEmptyItemStacks(mSource);
                        }
                        return LogicStateResult.Continue;
                    }
                }
            }

            // Reached when the item is not stackable, no mergable stack exists, or the merge
            // returned false.
            mCouldMoveItem = inventorySystem.MoveItemFromEntityToEntity(mItem, mSource, Target);

            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var queue = new VisualizationQueue();

            queue.Then(visualizationItemFactory.CreateInventoryItemUpdateVisualizationItem(mItem));
            queue.Then(visualizationItemFactory.CreateInventoryItemUpdateVisualizationItem(Target));
            
            // Both entities' weapon anchors are refreshed only after a real move, because either
            // one may have gained or lost an equipped item.
            if (mCouldMoveItem)
            {
                queue.Then(visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem(Target));
                queue.Then(visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem(mSource));
            }

            return queue;
        }

        #endregion
    }
}
