/*
 * Runs the item context menu and, when the chosen skill calls for it, the split-stack dialog that
 * follows, then calls the close callback. Open shows the InventoryContextMenu and closes at once
 * if the menu has no entries. If the chosen skill's inventory-slot target selection asks for a
 * split-stack window, the split dialog is shown and the controller stays open until that dialog
 * confirms. Every other result closes it. Close disposes the split dialog and then runs Dispose,
 * which disposes the menu and invokes the close callback.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.UnityCommons.Visualization;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UIController.Inventory
{
    public class InventoryContextMenuController : IDisposable
    {
        private InventoryContextMenu mContextMenu;
        private IInputManager mInputManager;

        private InputMapObject mInputHandle;
        private IInventoryUiManager mInventoryManager;
        private Action mCloseCallback;
        private SplitItemUiController mSplitItemUiController;

        public InventoryContextMenuController(IGameworldInstance gameworldInstance, ISelection selection, IInventoryUiManager inventoryUiManager, IInputManager inputManager, SplitItemScreenView splitItemScreen, Action closeCallback)
        {
            mCloseCallback = closeCallback;
            mInputManager = inputManager;
            mInventoryManager = inventoryUiManager;
            mContextMenu = new InventoryContextMenu(gameworldInstance, selection, inventoryUiManager, inputManager);
            // This wiring is what carries each menu result into OnContextMenuEntry.
            mContextMenu.ContextMenuSkillActivatedCallback = OnContextMenuEntry;
            mSplitItemUiController = new SplitItemUiController(mInventoryManager, mInputManager, splitItemScreen);
        }

        private void OnContextMenuEntry(bool skillChosen)
        {
            if (skillChosen)
            {
                // Before calling back, the menu has just stored this selection on the inventory
                // manager through SelectContextMenuSkill.
                SelectedItem selectedItem = mInventoryManager.SelectedContextMenuSkill.SelectedItem;
                InventorySlotTargetSelection invSlot = mInventoryManager.SelectedContextMenuSkill.Skill.Activity.GetInventorySlotTargetSelection();
                if (invSlot != null && invSlot.OpenSplitStackWindow)
                {
                    Entity itemEntity = selectedItem.Entity;
                    IPrivivioUILayer itemLayer = selectedItem.Controller.GetLayer();
                    mSplitItemUiController.Show(itemEntity, itemLayer, OnSplitItemDialogConfirmed);
                    return; // Keep this menu entry screen open
                }
                else
                {
                    // Nulling it here makes the split-dialog dispose in Close a no-op.
                    mSplitItemUiController.Dispose();
                    mSplitItemUiController = null;
                }
            }
            
            Close();
        }

        private void OnSplitItemDialogConfirmed(int value)
        {
            var skillContext = mInventoryManager.SelectedContextMenuSkill;
            if (skillContext != null)
            {
                // Example: confirming 5 while the item is still in its slot adds ItemAmount 5 to
                // the trigger context. If the item has left the slot, the pending selection is
                // cleared instead.
                if (skillContext.SelectedItem.Slot.Items.Contains(skillContext.SelectedItem.Entity))
                {
                    skillContext.TriggerContext.AddNumber(TriggerActivity.ContextEntries.ItemAmount, value);
                }
                else
                {
                    mInventoryManager.SelectedContextMenuSkill.Clear();
                }
            }
            Close();
        }

        public void Dispose()
        {
            mContextMenu?.Dispose();
            mContextMenu = null;

            // The callback runs after the menu has been released, on every Dispose call, including
            // each one that comes through Close.
            if (mCloseCallback != null)
                mCloseCallback();
        }

        public void Close()
        {
            mSplitItemUiController?.Dispose();
            mSplitItemUiController = null;
            
            Dispose();
        }

        public bool Open(SelectedItem item)
        {
            var result = mContextMenu.Open(item);
            // With no entries the menu is never shown, but Close still releases the split dialog
            // and calls the close callback.
            if (!result)
                Close();
            return result;
        }
    }
}
