/*
 * Builds and maintains the grid of cell controllers for one inventory slot, placing
 * InventoryItemUiController instances in InventoryRowView rows under an anchor transform. The
 * Inventory list pairs each cell controller with the entity it shows, in slot index order, and
 * ItemController holds the same controllers. Bindings on the slot view model drive all updates: a
 * size change tears down and rebuilds the grid, added and removed items rewrite the pairs at their
 * indices, and a hide request hides every cell. After an item change the cells are enabled or
 * disabled by free capacity and the layout is rebuilt at once, along with the parent's layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Inventory
{
    public class InventorySlotUiController : IDisposable
    {
        private readonly RectTransform mAnchor;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IInventoryUiManager mInventoryUimanager;
        private readonly IInputManager mInputManager;
        private readonly IPrivivioUILayer mLayer;
        private readonly IGenericVisualEntity mOwnerVisualEntity;
        private readonly Action mParentReLayoutAction;
        private ISlotsViewModel mSlotViewModel;
        /// <summary>
        /// One row object per grid row, kept so DestroyInventory can destroy their GameObjects.
        /// </summary>
        private readonly List<InventoryRowView> mRows = new List<InventoryRowView>();
        private BindingRepository mBindings;

        public ISlotsViewModel ViewModel
        {
            get { return mSlotViewModel; }
        }

        /// <summary>
        /// Holds the same controllers as the keys of Inventory; AddToInventory and DestroyInventory
        /// keep the two lists in step.
        /// </summary>
        public List<InventoryItemUiController> ItemController { get; private set; } = new List<InventoryItemUiController>();

        /// <summary>
        /// Index i matches slot index i; the value is null when the cell shows no item.
        /// </summary>
        public List<KeyValuePair<InventoryItemUiController, Entity>> Inventory { get; private set; } = new List<KeyValuePair<InventoryItemUiController, Entity>>();

        public InventorySlotUiController(IPrivivioUILayer layer, ISlotsViewModel slotViewModel, IGameworldInstance gameworldInstance, RectTransform anchor, IInventoryUiManager inventoryUiManager, IInputManager inputManager, Action parentReLayoutAction)
        {
            mSlotViewModel = slotViewModel;
            mInventoryUimanager = inventoryUiManager;
            mInputManager = inputManager;
            mAnchor = anchor;
            mLayer = layer;
            mGameworldInstance = gameworldInstance;
            mOwnerVisualEntity = slotViewModel.OwnerVisualEntity;
            mParentReLayoutAction = parentReLayoutAction;
            mBindings = new BindingRepository();
            Bind();
        }

        private void Bind()
        {
            // Clearing first drops any earlier bindings so that callbacks are not registered
            // twice.
            mBindings.Clear();
            mBindings.Bind(mSlotViewModel.Size, OnSizeChanged);
            mBindings.BindHierarchical(mSlotViewModel.Items, OnItemAdded, OnItemRemoved);
            mBindings.Bind(mSlotViewModel.Hide, OnHide);
            
            mBindings.Initialize();
        }

        /// <summary>
        /// Returns the controller of cell 0 whether or not it holds an item, or null when the grid
        /// is empty.
        /// </summary>
        public InventoryItemUiController GetFirstSelectableController()
        {
            return Inventory.SelectKeys().FirstOrDefault();
        }

        public void AddToInventory(KeyValuePair<InventoryItemUiController, Entity> pair)
        {
            Inventory.Add(pair);
            ItemController.Add(pair.Key);
        }

        private void OnHide(bool hide)
        {
            // Only a true value acts here; a false value does not show the cells again.
            if (hide == false)
                return;

            foreach (var p in ItemController)
            {
                p.Hide();
            }
        }

        /// <summary>
        /// The new size is not used directly; CreateInventory reads the size from the slot again.
        /// </summary>
        private void OnSizeChanged(int size)
        {
            DestroyInventory();
            CreateInventory();
        }

        private void OnItemRemoved(IInventoryItemViewModel itemViewModel)
        {
            var item = itemViewModel.Entity;
            // Locates the first cell showing the removed entity.
            var pair = Inventory.FindIndex((p) => p.Value == item);
            if (pair >= 0)
            {
                SetItem(pair, null);

                // A two-slot item also occupies the next index, so that cell is cleared too.
                if(itemViewModel.IsTwoSlotItem)
                {
                    SetItem(pair + 1, null);
                }

                UpdateRemainingSlots();

                ForceLayout();
            }
        }

        private void OnItemAdded(IInventoryItemViewModel itemViewModel, BindingRepository bindingRepository)
        {
            var item = itemViewModel.Entity;

            // Collects every slot index whose inventory entry holds the added entity, so an item
            // spanning two cells yields two indices.
            var targetIndeces = mSlotViewModel.Slot.Inventory
                .Where((p) => p.Value == item)
                .Select((p) => p.Key)
                .ToList();

            // Sorting puts the lowest index first; that cell shows the item and every later cell
            // is hidden, for example indices 4 and 5 show the item at 4 and hide 5.
            targetIndeces.Sort();

            for (int i = 0; i < targetIndeces.Count; i++)
            {
                var targetIndex = targetIndeces[i];

                SetItem(targetIndex, itemViewModel);
                
                if (i > 0)
                    Inventory[targetIndex].Key.Hide();
            }
            // check if the currently hovered item is going to contain the item
            // this is necessary, because hovering might happen before the server has a chance to respond
            // with OnItemAdded. This reselects the currently hovered item
            if (mInventoryUimanager.HoveredItem.AgentEntity == mOwnerVisualEntity.Entity
                && mInventoryUimanager.HoveredItem.Slot.Id == mSlotViewModel.Slot.Id 
                && mInventoryUimanager.HoveredItem.SlotIndex < Inventory.Count)
            {
                // SlotIndex is below Inventory.Count here, so the lookup stays in range.
                var currentController = Inventory[mInventoryUimanager.HoveredItem.SlotIndex].Key;
                if (currentController != null)
                {
                    // A hidden cell is the second half of a two-slot item, so the hover moves back
                    // to the visible cell at the index before it.
                    if (currentController.IsHidden && mInventoryUimanager.HoveredItem.SlotIndex - 1 >= 0)
                        currentController = Inventory[mInventoryUimanager.HoveredItem.SlotIndex - 1].Key;

                    currentController.Select();
                    mInventoryUimanager.SetHoveredItem(currentController);
                }
            }

            UpdateRemainingSlots();
            
            ForceLayout();
        }

        /// <summary>
        /// When the slot accepts no more items, only cells that already hold an entity stay
        /// enabled; otherwise all cells are enabled.
        /// </summary>
        private void UpdateRemainingSlots()
        {
            var allowsAnyMoreSlots = mGameworldInstance.MetaSystemsContext.InventorySystem.AllowsAnyMoreItems(mSlotViewModel.Slot);
            var reversedKeys = Inventory.SelectKeys().Reverse().ToList();
            foreach(var key in reversedKeys)
            {
                // Looks the pair up again by controller to read the entity shown in that cell.
                var p = Inventory.FirstOrDefault((x) => x.Key == key);

                key.SetEnabled(allowsAnyMoreSlots || p.Value != null);
            }
        }

        /// <summary>
        /// Bindings are disposed before the grid so that no callback runs against controllers that
        /// are being torn down.
        /// </summary>
        public void Dispose()
        {
            mBindings.Dispose();
            DestroyInventory();
        }

        /// <summary>
        /// Rebuilds the anchor's layout in the same frame and then lets the parent re-layout to fit
        /// the new size.
        /// </summary>
        private void ForceLayout()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(mAnchor);
            mParentReLayoutAction?.Invoke();
        }

        private void CreateInventory()
        {
            var slot = mSlotViewModel.Slot;

            // Without an owner, or with zero cells or zero width, no grid is built; the width
            // check also keeps the division below from dividing by zero.
            if (mOwnerVisualEntity == null || slot.GetSize() == 0 || slot.InventoryWidth == 0)
                return;

            var amount = slot.GetSize();

            // amount and InventoryWidth are integers, so the division truncates; the check after
            // it adds the row for any remainder, as with 7 cells and width 3, where 7 / 3 gives 2
            // rows, 2 * 3 = 6 < 7, and rows becomes 3.
            var rows = Mathf.CeilToInt(amount / slot.InventoryWidth);
            if(rows * slot.InventoryWidth < amount)
            {
                rows++;
            }

            int itemCounter = 0;
            for (int row = 0; row < rows; row++)
            {
                var inventoryRow = new InventoryRowView();
                inventoryRow.gameObject.transform.SetParent(mAnchor, false);
                inventoryRow.gameObject.transform.localScale = Vector3.one;
                mRows.Add(inventoryRow);

                // Two-slot rows pair columns, so they need an even width; with an odd width an
                // error is logged and the row is built as a plain row.
                var createTwoSlotItemRows = slot.AllowOnlyTwoSlotItems;
                if(createTwoSlotItemRows && slot.InventoryWidth % 2 != 0)
                {
                    Debug.LogError("InventorySlotUiController: AllowOnlyTwoSlotItems does not work with an uneven inventory width");
                    createTwoSlotItemRows = false;
                }

                for (int col = 0; col < slot.InventoryWidth; col++)
                {
                    // Stops once the linear index goes past the cell count, so the last row can be
                    // partial: with 7 cells and width 3 the third row has only column 0.
                    if ((row * slot.InventoryWidth + col + 1) > amount)
                        break;

                    // In a two-slot row, odd columns are marked as the allowed position of each
                    // pair.
                    var allowedPosition = createTwoSlotItemRows && col % 2 != 0;

                    // Equipment slots pass their watermark to each cell; other slots pass an empty
                    // string.
                    var watermark = slot is EquipmentSlot 
                        ? (slot as EquipmentSlot).Watermark 
                        : "";

                    InventoryItemUiController itemController = new InventoryItemUiController(
                        mGameworldInstance,
                        mInventoryUimanager,
                        mInputManager,
                        inventoryRow.gameObject.transform,
                        mLayer,
                        createTwoSlotItemRows,
                        allowedPosition,
                        watermark,
                        slot,
                        itemCounter,
                        mSlotViewModel.OwnerVisualEntity.Entity);

                    // itemCounter is the linear cell index, so the controller is stored at the
                    // position matching its slot index.
                    if (itemCounter < amount)
                    {
                        AddToInventory(new KeyValuePair<InventoryItemUiController, Entity>(itemController, null));
                        itemCounter++;
                    }
                }
            }
            
            ForceLayout();
        }

        /// <summary>
        /// Disposes every cell controller, empties both lists and destroys the row GameObjects;
        /// rows that Unity has already destroyed are skipped.
        /// </summary>
        protected void DestroyInventory()
        {
            for (int i = 0; i < Inventory.Count; i++)
            {
                var kvp = Inventory[i];
                kvp.Key.Dispose();
            }

            Inventory.Clear();
            ItemController.Clear();
            
            foreach (var row in mRows)
            {
                if (row != null && row.gameObject != null)
                    UnityEngine.Object.Destroy(row.gameObject);
            }
            mRows.Clear();
        }

        /// <summary>
        /// Writes a new pair at the index, since a KeyValuePair cannot be changed in place, then
        /// updates the controller and shows it; callers that need the cell hidden hide it
        /// afterwards.
        /// </summary>
        private void SetItem(int index, IInventoryItemViewModel viewModel)
        {
            var item = viewModel == null ? null : viewModel.Entity;
            Inventory[index] = new KeyValuePair<InventoryItemUiController, Entity>(Inventory[index].Key, item);
            if (item != null)
                Inventory[index].Key.SetItem(viewModel);
            else
                Inventory[index].Key.SetItem(null);
            Inventory[index].Key.Show();
        }
    }
}
