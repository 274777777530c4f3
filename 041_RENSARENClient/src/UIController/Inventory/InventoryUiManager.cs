/*
 * Tracks the state of the open inventory screen: which entities take part, with their panel
 * controllers, which item is hovered or picked, which context-menu skill is chosen, and which
 * navigable elements can hold keyboard or gamepad focus. The participant count decides the mode:
 * one means browsing, and two or more means trading if all are player agents, otherwise looting.
 * Init runs when the UI manager raises InitDone and creates the drag-and-drop controller and the
 * selection holders. CreateInput must run before SetInventoryCloseAction, CloseInventory or
 * OnItemDrag, because those call into Input. Focus moves through SetHoveredItem, which updates the
 * hovered item, the selection visual and the tooltip together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using RENSAREN.Client.UserInterface;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using System.Collections;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using InventoryItemContextSkill = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity;

namespace RENSAREN.Client.UIController.Inventory
{
    /// <summary>
    /// Interface to access the UImanager for the inventroy
    /// </summary>
    public class InventoryUiManager : IInventoryUiManager, IDisposable
    {
        private readonly IInventorySystem mInventorySystem;
        private readonly IInputController mInputController;
        private readonly ViewModels.IMissionViewModel mMissionViewModel;
        private IInputManager mInputManager;
        private IGameworldInstance mGameWorldInstance;
        /// <summary>
        /// Maps each participating entity to its inventory panel; insertion order matters because
        /// JumpToInventory walks the participants by position.
        /// </summary>
        private readonly Dictionary<Entity, IInventoryUiController> mParticipants = new Dictionary<Entity, IInventoryUiController>();
        /// <summary>
        /// Extra focusable elements registered from outside the participant panels; they are
        /// searched by GetSelectedNavigable and cleared by ClearAllStatSelections.
        /// </summary>
        private readonly List<INavigableInventoryObject> mNavigables = new List<INavigableInventoryObject>();

        public InventoryUiManager(UserInterface.PrivivioUI.IUnityUIManager uiManager, IInventorySystem inventorySystem, IInputController inputController, 
            ViewModels.IMissionViewModel missionViewModel, IGameworldInstance gameworldInstance)
        {
            mInventorySystem = inventorySystem;
            UiManager = uiManager;
            // PickedItem, HoveredItem, SelectedContextMenuSkill and DragAndDropController stay
            // null until InitDone fires, so methods that touch them need the UI to be initialised
            // first.
            UiManager.InitDone += Init;
            mInputController = inputController;
            mMissionViewModel = missionViewModel;
            mGameWorldInstance = gameworldInstance;
        }

        public DragAndDropUiController DragAndDropController { get; private set; }

        public UserInterface.PrivivioUI.IUnityUIManager UiManager { get; }

        private TooltipUiController mTooltipController;
        public SelectedItem PickedItem { get; private set; }

        public SelectedItem HoveredItem { get; private set; }

        public InventoryInput Input { get; set; }

        public Entity HoveredSquadPanelEntity { get; set; }

        public SelectedContextMenuSkill SelectedContextMenuSkill { get; private set; }

        public void ClearHoveredItem()
        {
            HoveredItem.Clear();
        }

        public void Reset()
        {
            HoveredItem.Clear();
            PickedItem.Clear();
            DisplayToolTip(null);
        }

        public bool HasSecondParticipant()
        { 
            // Counts entries, not players: any second entity switches the screen out of browsing
            // mode.
            return mParticipants.Count > 1;
        }

        public bool IsTrading()
        {
            if (HasSecondParticipant())
            {
                // Trading needs every participant to be a player agent; a single non-player
                // participant makes the session looting instead.
                return mParticipants.Keys.All(p => p.IsPlayerAgent());
            }

            return false;
        }

        public bool IsLooting()
        {
            return HasSecondParticipant() && !IsTrading();
        }

        public bool IsBrowsing()
        {
            return !HasSecondParticipant();
        }

        public bool MapIsPacified()
        {
            var teamInfo = mGameWorldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();

            // Uses the first team controlled by the player; ElementAt(0) throws if the environment
            // reports no such team.
            var playerTeam = teamInfo.GetAllPlayerControllerTeams().ToList().ElementAt(0);
            var hostileTeams = teamInfo.GetAllHostileTeamsForTeam(playerTeam);

            // The map counts as pacified when no hostile team has a member that is both alive or
            // spawned and not pacified; with no hostile teams at all it returns true.
            return !hostileTeams.Any(t => t.Any(e => !e.IsAgentDeadOrDespawned() && !e.IsAgentPacified()));
        }

        public void AbortAction()
        {
            // Cancels a pending context-menu skill and hides the drag icon, but leaves PickedItem
            // as it is.
            SelectedContextMenuSkill.Clear();

            if (DragAndDropController != null)
                DragAndDropController.Show(false);
        }

        public void ClearAllStatSelections()
        {
            foreach (var nav in mNavigables)
            {
                nav.DeSelect();
            }
        }

        public void DisplayToolTip(INavigableInventoryObject navigable)
        {
            // Without a tooltip controller (none set yet, or cleared by Dispose) nothing is shown
            // or hidden.
            if (mTooltipController == null) return;

            if (navigable == null)
            {
                mTooltipController.Show(false);
                return;
            }

            // Special case. Item Controller hides the tooltip, but the focus visual does not disapear. So we do not want to show the tooltip with empty item
            var item = navigable as InventoryItemUiController;
            if (item != null && item.GetItem() == null)
            {
                mTooltipController.Show(false);
                return;
            }

            mTooltipController.DisplayItemToolTip(navigable.ViewModel);
        }

        public void HoverItem(InventoryItemUiController controller, Entity agentEntity)
        {
            // Hovering always records the purpose as Undefined; only PickItem carries a real
            // purpose.
            HoveredItem.Set(controller, agentEntity, SelectedItemPurpose.Undefined);
        }

        public void PickItem(InventoryItemUiController controller, Entity agentEntity, SelectedItemPurpose purpose, string alternateIconPath)
        {
            // The picked selection is recorded even when the slot is empty, so an empty slot can
            // be picked as a drop target; only the drag icon needs an actual item.
            PickedItem.Set(controller, agentEntity, purpose);

            var item = controller.GetItem();
            if (item == null) return;
            var itemInfo = item.GetComponent<ItemInfoComponent>();

            if (DragAndDropController != null)
            {
                DragAndDropController.ShowWithIcon(itemInfo, alternateIconPath);
            }
        }
        public void SelectContextMenuSkill(SelectedItem item, InventoryItemContextSkill itemContextSkill, Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions.SkillDefinition skill, ITriggerActivityContext context)
        {
            SelectedContextMenuSkill.Set(item, itemContextSkill, skill, context);
        }

        /// <summary>
        /// Releases the drag controller and input and drops all selection holders and the tooltip
        /// reference; the manager should not be used for a new session afterwards, since Init does
        /// not run again.
        /// </summary>
        public void Dispose()
        {
            if (DragAndDropController != null)
                DragAndDropController.Dispose();

            DragAndDropController = null;

            PickedItem = null;
            HoveredItem = null;

            SelectedContextMenuSkill = null;

            if(Input != null)
                Input.Dispose();
            Input = null;

            SetTooltipController(null);
           
        }

        public void AddParticipant(Entity entity, IInventoryUiController uiController)
        {
            // A duplicate entity is rejected with an error, and the controller registered first is
            // kept.
            if (mParticipants.ContainsKey(entity))
            {
                Debug.LogError("InventoryUiManager: can't add trading particpant " + entity + ", he is already participating");
                return;
            }
            mParticipants.Add(entity, uiController);
        }

        public void RemoveParticipant(Entity entity)
        {
            if (mParticipants.ContainsKey(entity)) 
            {
                mParticipants.Remove(entity);
            }
            else
            {
                Debug.LogError("InventoryUiManager: can't removing trading particpant " + entity + ", not in list");
            }
        }

        public void SetTooltipController(TooltipUiController controller)
        {
            mTooltipController = controller;
        }

        /// <summary>
        /// Moves an existing panel from the old entity key to the new one when a participant's
        /// visual entity is replaced; an unknown old entity is ignored silently.
        /// </summary>
        public void UpdateParticipant(IGenericVisualEntity oldVisualEntity, IGenericVisualEntity newVisualEntity)
        {
            IInventoryUiController inventoryUiController;
            if(mParticipants.TryGetValue(oldVisualEntity.Entity, out inventoryUiController))
            {
                // Removing before adding lets the same entity be passed as old and new without
                // AddParticipant reporting a duplicate.
                RemoveParticipant(oldVisualEntity.Entity);
                AddParticipant(newVisualEntity.Entity, inventoryUiController);
            }
        }

        public Entity GetCounterpart(Entity me)
        {
            // Returns the first participant that is not me; with no other participant the default
            // pair yields a null key.
            return mParticipants.FirstOrDefault(p => p.Key != me).Key;
        }

        public Entity GetPlayerParticipant(ISelection selection)
        {
            // With one player participant it is returned directly. With several, as in trading,
            // the one that matches the active selection is returned, or null if the active entity
            // is not among them. With none the result is null.
            IEnumerable<Entity> playerEntities = mParticipants.Keys.Where(p => p.IsPlayerAgent());

            if (playerEntities.Count() == 1)
            {
                return playerEntities.ElementAt(0);
            }
            else if (playerEntities.Count() > 1)
            {
                var currentEnitty = selection.ActiveEntity.Entity;

                return playerEntities.FirstOrDefault(p => p == currentEnitty);
            }

            return null;
        }

        public IEnumerable<IInventoryUiController> CurrentParticpants
        {
            get { return mParticipants.SelectValues(); }
        }

        public bool IsInventoryOpen()
        {
            // In battle a single participant already means the inventory is open; elsewhere a
            // counterpart is required, so solo browsing outside battle reports closed.
            if (mMissionViewModel is UserInterface.ViewModels.CombatUI.BattleViewModel)
            {
                return mParticipants.Any();
            }

            return mParticipants.Count > 1;
        }

        public void CreateInput(IGameworldInstance gameworld, ISelection selection, IInputManager inputManager, UserInterface.SplitItemScreenView splitItemScreen)
        {
            // Stored for SelectFirstSelectableUIElement, which checks whether the last input came
            // from the mouse.
            mInputManager = inputManager;

            if (Input != null)
            {
                // A previous input handler is disposed so that only one InventoryInput stays
                // attached to the input manager.
                Input.Dispose();
            }

            Input = new InventoryInput(gameworld, this, inputManager, selection, splitItemScreen,mMissionViewModel);
        }

        public void SetInventoryCloseAction(Action closeInventory)
        {
            // Wraps the caller's action so the tooltip is hidden before the close callback runs.
            Input.InventoryCloseAction = () => CloseInventory(closeInventory);
        }

        public void CloseInventory()
        {
            // Does nothing when IsInventoryOpen is false, so calling it on a closed screen is
            // harmless.
            if (IsInventoryOpen())
            {
                // revokes the action of input action
                Input.CloseInventory();

                // closes the tooltip
                if (mTooltipController != null)
                    mTooltipController.Show(false);
            }
        }

        public void AddNavigable(INavigableInventoryObject navigable)
        {
            mNavigables.Add(navigable);
        }

        public void RemoveNavigable(INavigableInventoryObject navigable)
        {
            mNavigables.Remove(navigable);
        }

        public void OnItemDrag(InventoryItemUiController controller)
        {
            Input.OnItemDrag();
        }

        public InventoryItemUiController GetItemUiController(Entity item, Entity owner)
        {
            if(mParticipants.ContainsKey(owner))
            {
                // Only searches the owner's own panel, and requires both the controller's owner
                // and its view model entity to match; an owner that is not a participant gives
                // null.
                return
                    mParticipants[owner].SlotController.SelectMany(p => p.ItemController)
                        .FirstOrDefault(p => p.Owner == owner && p.ViewModel != null && p.ViewModel.Entity == item);
            }

            return null;
        }

        public void UpdateHoveredItem()
        {
            // Keeps HoveredItem and the tooltip in step with whichever element currently holds UI
            // focus; if nothing is focused the hovered item is left unchanged.
            if (!IsInventoryOpen()) return;

            INavigableInventoryObject navigable = GetSelectedNavigable();
            if (navigable != null)
            {
                SetHoveredItem(navigable);
            }
        }

        public void SelectFirstSelectableUIElement(IInventoryUiController inventoryUiController)
        {
            if (inventoryUiController == null) return;

            // Mouse users keep their pointer-driven focus; automatic selection only applies to
            // keyboard or gamepad navigation.
            if (mInputManager.LastControllerWasMouse()) return;

            // Select something from the first slot with this id that is NOT Inventory or Stash (which overlap in the UI)
            const int kSpecialSlotId = 2293860;
            // The fallback order is: the first filled item in the slot with this id, then the
            // first filled item in any slot, then the first selectable controller of the first
            // slot.
            var firstController = GetFirstInventoryItemUiController(inventoryUiController, kSpecialSlotId);
            if (firstController != null)
            {
                Select(firstController);
                return;
            }

            // Select first item in inventory of the UIController given in parameter
            var controller = GetFirstInventoryItemUiController(inventoryUiController);
            if (controller != null)
            {
                Select(controller);
                return;
            }

            // Select first empty slot in inventory of the UIController given in parameter, because there is no item 
            var controllerEmptySlot = inventoryUiController.SlotController.First().GetFirstSelectableController();
            if (controllerEmptySlot != null)
            {
                Select(controllerEmptySlot);
            }
        }

        public void SetHoveredItem(INavigableInventoryObject navigable)
        {
            // Clearing focus also clears the Unity event system selection, so no focus visual
            // stays behind without a tooltip.
            if (navigable == null)
            {
                ClearHoveredItem();
                DisplayToolTip(null);

                UnityEventSystem.Instance.SetSelectedUIElement(null);
            }
            else
            {
                // Only item controllers update HoveredItem; other navigables get focus and a
                // tooltip while the previous hovered item stays recorded.
                if (navigable is InventoryItemUiController)
                {
                    var inventoryItemUiController = navigable as InventoryItemUiController;

                    HoverItem(inventoryItemUiController, inventoryItemUiController.Owner);
                }

                navigable.Select();
                DisplayToolTip(navigable);
            }
        }

        public void JumpToPreviousInventory()
        {
            JumpToInventory(-1);
        }

        public void JumpToNextInventory()
        {
            JumpToInventory(1);
        }

        private void Select(InventoryItemUiController controller)
        {
            controller.Select();
            // SetHoveredItem calls Select on the navigable again, so the controller is selected
            // twice; the second call also records the hover and shows the tooltip.
            SetHoveredItem(controller);
        }

        private InventoryItemUiController GetFirstInventoryItemUiController(IInventoryUiController inventoryUiController)
        {
            // Scans slots in order and returns the first controller that holds an item, or null if
            // the panel is empty.
            var shouldBeSelectable = inventoryUiController.SlotController.SelectMany(p => p.ItemController)
                    .FirstOrDefault(p => p.GetItem() != null);

            return shouldBeSelectable;
        }

        private InventoryItemUiController GetFirstInventoryItemUiController(IInventoryUiController inventoryUiController, int slotId)
        {
            // Only the first slot with the given id is checked; if it has no filled item the
            // result is null even when another slot with the same id has one.
            var firstSlot = inventoryUiController.SlotController.FirstOrDefault(p => p.ViewModel.Slot.Id == slotId);
            if (firstSlot != null)
            {
                var firstItem = firstSlot.ItemController.FirstOrDefault(p => p.GetItem() != null);
                if (firstItem != null)
                {
                    return firstItem;
                }
            }
            return null;
        }

        private void JumpToInventoryOfEntity(Entity entity)
        {
            IInventoryUiController inventoryUiController;
            if (mParticipants.TryGetValue(entity, out inventoryUiController))
            {
                SelectFirstSelectableUIElement(inventoryUiController);
            }
        }
        
        private void Init()
        {
            DragAndDropController = new DragAndDropUiController(this, mInputController);

            PickedItem = new SelectedItem(mInventorySystem);
            HoveredItem = new SelectedItem(mInventorySystem);

            SelectedContextMenuSkill = new SelectedContextMenuSkill();
        }

        private void CloseInventory(Action closeAction)
        {
            if (mTooltipController != null)
                mTooltipController.Show(false);

            if (closeAction != null)
                closeAction();
        }
        
        private IInventoryUiController GetFocusedParticipant()
        {
            var panel = HoveredItem.Controller;

            // Finds the panel that contains the hovered item controller; if nothing matches it
            // falls back to the first participant, and with no participants the result is null.
            var inventoryUIController = mParticipants.FirstOrDefault(p => p.Value.SlotController.SelectMany(s => s.ItemController).FirstOrDefault(x => x == panel) != null).Value;
            if (inventoryUIController == null)
                inventoryUIController = mParticipants.FirstOrDefault().Value;

            return inventoryUIController;
        }

        private void JumpToInventory(int addition)
        {
            IInventoryUiController current = GetFocusedParticipant();

            // Positions in Values and Keys come from the same dictionary, so the index found here
            // addresses the matching entity below; a negative index stops the jump.
            int index = mParticipants.Values.IndexOf(p => p == current);
            if (index < 0)
                return;

            int nextIndex = index + addition;
            // Wraps backwards: with 3 participants and index 0, -1 becomes 2. Forward wrap is done
            // by the modulo, so index 2 plus 1 gives 3 % 3 = 0.
            if (nextIndex < 0)
                nextIndex = mParticipants.Count - 1;

            var nextEntity = mParticipants.Keys.ElementAt(nextIndex % mParticipants.Count);
            JumpToInventoryOfEntity(nextEntity);
        }

        private INavigableInventoryObject GetSelectedNavigable()
        {
            // Collects the navigable keys of every slot's inventory across all participants, then
            // adds the extra registered navigables, so both kinds can be found as the current
            // focus.
            var list = mParticipants.Values.SelectMany(p => p.SlotController.SelectMany(s => s.Inventory.SelectKeys())).Select(p => (INavigableInventoryObject)p).ToList();
            list.AddRange(mNavigables);

            // Without an element selected in the Unity event system, no navigable counts as
            // focused, even if one still reports IsSelected.
            if (UnityEventSystem.Instance.CurrentSelectedUIElement == null) return null;

            return list.Find(p => p.IsSelected());
        }
    }
}
