/*
 * Registers with the input manager when constructed and keeps the returned handle, together with
 * an optional inventory context menu controller. Dispose releases the handle and disposes the
 * context menu if one was set, clearing the reference to it. The gameworld, selection and UI
 * manager given to the constructor are not stored.
 */
using System;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.Input;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.UIController.Inventory
{
    public class SlotUiInput
    {
        private readonly IInputManager mInputManager;

        public Action InventoryCloseAction;

        private readonly IDisposable mInputActionList;

        private InventoryContextMenuController mContextMenuController;
        private SkillDefinition mContextMenuSkill;
        private InputMapObject mPickedItemInputHandle;
        private ISlotsViewModel mViewModel;

        public SlotUiInput(IGameworldInstance gameworldInstance, ISlotsViewModel viewModel, ISelection selection, IInventoryUiManager inventoryUiManager, IInputManager inputManager)
        {
            mInputManager = inputManager;
            mViewModel = viewModel;
            mInputActionList = mInputManager.Register();
        }

        private void Interact()
        {
            Logger.Default.Error("Review what this implementation should do and make it work over network too!");
        }
        
        /// <summary>
        /// The context menu reference is cleared after disposal, so a second call does not dispose
        /// it again.
        /// </summary>
        public void Dispose()
        {
            mInputActionList.Dispose();
            mContextMenuController?.Dispose();
            mContextMenuController = null;
        }
    }
}
