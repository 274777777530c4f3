/*
 * Handles player input while the inventory screen is open: picking, dropping, dragging and sending
 * items, switching mercenaries, and opening an item's context menu. The skill chosen in that menu
 * then runs either inside the inventory or after the inventory closes. The constructor binds each
 * input action to a handler and subscribes to controller-change and action-start events, and
 * Dispose undoes all of these, so it must be called once the screen is gone. Picking an item
 * pushes the PickedItem input map and stores its handle; CancelPickedItemMove and
 * MoveItemToInventory pop it and clear PickedItem. A modifier flag, set and cleared by press and
 * release actions, turns a pick into a direct send to the counterpart inventory.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Visualization.Utilities;

namespace RENSAREN.Client.UIController.Inventory
{
    /// <summary>
    /// mGameworldInstance, mSelection, mInventoryManager, PickedItem, HoveredItem, AbortAction,
    /// DisplayToolTip and the move helpers are not declared here, so they come from
    /// AInventoryInput.
    /// </summary>
    public class InventoryInput : AInventoryInput
    {
        private readonly IInputManager mInputManager;
        private readonly SplitItemScreenView mSplitItemScreen;
        private readonly IMissionViewModel mMissionViewModel;

        /// <summary>
        /// Registration of every input delegate below; disposing it in Dispose unregisters them all
        /// at once.
        /// </summary>
        private readonly IDisposable mInputActionList;

        /// <summary>
        /// A one-shot callback: CloseInventory invokes it and then sets it to null, so it has to be
        /// assigned again for each opening of the inventory.
        /// </summary>
        public Action InventoryCloseAction { get; set; }

        /// <summary>
        /// Handle from PushMap while an item is picked. It is null when nothing is picked, and is
        /// popped and reset when the pick ends.
        /// </summary>
        private InputMapObject mPickedItemInputHandle;

        /// <summary>
        /// The context menu created by TryOpenContextMenu, or null. Both OnContextMenuClosed and
        /// CloseInventory reset it.
        /// </summary>
        private InventoryContextMenuController mContextMenuController;
        /// <summary>
        /// True between the modifier press and release actions. While true, the pick action sends
        /// the hovered item to the counterpart instead of picking it up.
        /// </summary>
        private bool mIsSendItemModifierKeyPressed;

        public InventoryInput(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworld, IInventoryUiManager inventoryManager,
            IInputManager inputManager, ISelection selection, SplitItemScreenView splitItemScreen, IMissionViewModel missionViewModel)
            : base(gameworld, selection, inventoryManager)
        {
            mInputManager = inputManager;
            mSplitItemScreen = splitItemScreen;
            mMissionViewModel = missionViewModel;

            // Both movement axes route to UpdateHoveredItem, which only acts when the last
            // controller used was a joystick.
            mInputActionList = mInputManager.Register(
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryGeneral_PickItem,
                    callback: (data) => { PickItem(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryGeneral_CloseInventory,
                    callback: (data) => { CloseInventory(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryGeneral_InteractWithItem,
                    callback: (data) => { Interact(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryGeneral_SwitchWeaponToMelee1,
                    callback: (data) => { SwitchToMelee(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.Inventory_NextMerc1,
                    callback: (data) => { NextMercenary(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.Inventory_PreviousMerc1,
                    callback: (data) => { PreviousMercenary(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryTrade_TransferItem,
                    callback: (data) => { SendItem(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryTrade_ModifyKeyPressed,
                    callback: (data) => { SetModifier(true); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryTrade_ModifyKeyReleased,
                    callback: (data) => { SetModifier(false); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryTrade_NextInventory,
                    callback: (data) => { NextInventory(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryTrade_PreviousInventory,
                    callback: (data) => { PreviousInventory(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryPickedItem_DropItem,
                    callback: (data) => { DropPickedItem(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryPickedItem_Cancel,
                    callback: (data) => { CancelPickedItemMove(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.Inventory_CycleWeapons1,
                    callback: (data) => { CycleWeapons(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryMove_MoveHorizontal0,
                    callback: (data) => { UpdateHoveredItem(); }),
                new InputActionDelegate(
                    rewiredActionId: RewiredConsts.Action.InventoryMove_MoveVertical0,
                    callback: (data) => { UpdateHoveredItem(); })
                );

            // Both subscriptions are removed in Dispose, in reverse order.
            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
            mMissionViewModel.OnActionStartEvent += OnActionStart;
        }

        /// <summary>
        /// Starting a mission action tears down any open context menu so it cannot outlive the
        /// action.
        /// </summary>
        private void OnActionStart()
        {
            if (mContextMenuController != null)
            {
                mContextMenuController.Dispose();
            }
        }

        private void OnActiveControllerChanged(InputType type)
        {
            // Controller changes are ignored while the inventory is closed.
            if (!Equals(mInventoryManager.IsInventoryOpen(), true))
            {
                return;
            }
            // Switching to a joystick focuses the first element of the character participant so
            // gamepad navigation has a starting point. Keyboard and mouse leave the focus
            // unchanged.
            switch (type)
            {
                case InputType.Joystick:
                    SelectFirstElementOfACharacterParticipant();
                    break;
                case InputType.Keyboard:
                case InputType.Mouse:
                    break;
            }
        }

        /// <summary>
        /// On the world map the previous-inventory action does nothing; elsewhere it behaves like
        /// the previous-mercenary action.
        /// </summary>
        private void PreviousInventory()
        {
            if (!(mGameworldInstance.Simulation is WorldMapSimulation))
            {
                PreviousMercenary();
            }
        }

        /// <summary>
        /// Mirror of PreviousInventory: a no-op on the world map, otherwise the same as
        /// NextMercenary.
        /// </summary>
        private void NextInventory()
        {
            if (!(mGameworldInstance.Simulation is WorldMapSimulation))
            {
                NextMercenary();
            }
        }

        /// <summary>
        /// Issues the DeselectCurrentItem activity on the active entity at its own grid position.
        /// The command is wrapped in a VisualizationUnitPublisher scope that ends right after the
        /// command.
        /// </summary>
        public void SwitchToMelee()
        {
            var activeEntity = mSelection.ActiveEntity.Entity;
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                mSelection.MissionCommands.ActivateSkill(GameLogicIDs.Activities.DeselectCurrentItem, activeEntity,
                    activeEntity.GetAgentGridPosition(), activeEntity, null, 0, null);
            }
        }

        private void CycleWeapons()
        {
            mSelection.NextEquippableItem();
        }

        /// <summary>
        /// Mouse-only drop handler. It bails out if there is no mouse or the selection is busy, and
        /// cancels the pick if it is not a drag or is dropped onto itself. A move happens only when
        /// the hovered slot belongs to a different controller. An empty slot gets
        /// MoveItemToSlotWithIndex; an occupied one gets a merge or swap. In both cases the pick
        /// then ends. If the hovered controller is null or is the picked one, the pick stays
        /// active.
        /// </summary>
        public void OnItemDrag()
        {
            if (!mInputManager.HasMouseController())
            {
                return;
            }
            if (mSelection.IsBusy.Value)
            {
                return;
            }
            if (PickedItem.Purpose != SelectedItemPurpose.DragAndDrop)
            {
                CancelPickedItemMove();
                return;
            }
            if (ItemsAreTheSame(PickedItem, HoveredItem))
            {
                CancelPickedItemMove();
                return;
            }

            if (PickedItem.Entity != null && HoveredItem.Controller != null && PickedItem.Controller != HoveredItem.Controller)
            {
                if (HoveredItem.IsEmpty())
                {
                    MoveItemToSlotWithIndex(HoveredItem.Slot, HoveredItem.SlotIndex, PickedItem.Entity, PickedItem.AgentEntity, HoveredItem.AgentEntity);
                }
                else
                {
                    TryToMergeStacksOrSwapItems(PickedItem, HoveredItem);
                }
                CancelPickedItemMove();
            }
        }
        /// <summary>
        /// Called with true by the modifier-pressed action and with false by the modifier-released
        /// action.
        /// </summary>
        private void SetModifier(bool set)
        {
            mIsSendItemModifierKeyPressed = set;
        }

        /// <summary>
        /// Only hovered items that have an entity, a controller and the interaction component can
        /// be sent. The target is the counterpart of the hovered item's owner.
        /// </summary>
        private void SendItem()
        {
            if (HoveredItem.Controller == null || HoveredItem.Entity == null)
            {
                return;
            }
            if (!IsHoveredItemInteractable())
            {
                return;
            }

            var target = mInventoryManager.GetCounterpart(HoveredItem.AgentEntity);

            // The override below also pops the picked-item map and clears PickedItem after the
            // base move.
            MoveItemToInventory(HoveredItem.Entity, HoveredItem.AgentEntity, target);

            // The hovered item is cleared because the sent item has left that slot.
            mInventoryManager.ClearHoveredItem();
        }

        /// <summary>
        /// The joystick refocus runs even when switching is not allowed, so the action still moves
        /// the UI focus.
        /// </summary>
        private void PreviousMercenary()
        {
            if (IsMercenarySwitchingAllowed())
            {
                mSelection.SelectPreviousControllableAgent(true);
            }
            if (mInputManager.LastControllerWasJoystick())
            {
                SelectFirstElementOfACharacterParticipant();
            }
        }

        private void SelectFirstElementOfACharacterParticipant()
        {
            // Yields null when no participant is a CharacterInventoryUiController.
            var participant = mInventoryManager.CurrentParticpants.FirstOrDefault(p => p is CharacterInventoryUiController);
            mInventoryManager.SelectFirstSelectableUIElement(participant);
        }

        private void UpdateHoveredItem()
        {
            if (mInputManager.LastControllerWasJoystick())
            {
                mInventoryManager.UpdateHoveredItem();
            }
        }

        /// <summary>
        /// Switching is allowed on the world map, during battle only while the inventory is
        /// browsing, or whenever the map is pacified. For example, in battle with IsBrowsing false
        /// and the map not pacified, this returns false, and Next/PreviousMercenary only refocus
        /// the UI.
        /// </summary>
        private bool IsMercenarySwitchingAllowed()
        {
            var isWorldMapSimulation =
                mGameworldInstance.Simulation is WorldMapSimulation;
            var isInventoryBrowsing = mGameworldInstance.Simulation is BattleSimulation && mInventoryManager.IsBrowsing();
            
            return isWorldMapSimulation || isInventoryBrowsing || mInventoryManager.MapIsPacified();
        }

        /// <summary>
        /// Same flow as PreviousMercenary but selects the next controllable agent.
        /// </summary>
        private void NextMercenary()
        {
            if (IsMercenarySwitchingAllowed())
            {
                mSelection.SelectNextControllableAgent(true);
            }
            if (mInputManager.LastControllerWasJoystick())
            {
                SelectFirstElementOfACharacterParticipant();
            }
        }

        /// <summary>
        /// Interaction always goes through the context menu.
        /// </summary>
        private void Interact()
        {
            TryOpenContextMenu();
        }

        /// <summary>
        /// Callback handed to the context menu controller. The field is cleared first so a new menu
        /// can be opened during the steps below.
        /// </summary>
        private void OnContextMenuClosed()
        {
            mContextMenuController = null;

            // The selected skill runs only if its item is still contained in the slot it was
            // selected from.
            if (mInventoryManager.SelectedContextMenuSkill.Skill != null &&
                mInventoryManager.SelectedContextMenuSkill.SelectedItem.Slot.Items.Contains(mInventoryManager.SelectedContextMenuSkill.SelectedItem.Entity))
            {
                OnContextMenuSkillActivated();
            }

            // The hover is restored unless the skill was an inventory-owner activity.
            if (mInventoryManager.SelectedContextMenuSkill.Skill == null ||
                !mInventoryManager.SelectedContextMenuSkill.Skill.Activity.IsInventoryOwnerActivity())
            {
                mInventoryManager.SetHoveredItem(mInventoryManager.HoveredItem.Controller);
            }
        }

        /// <summary>
        /// Closes the inventory first, then publishes a visualization item whose action selects the
        /// skill, enters active targeting, sets the item as decoy and picks the first target. These
        /// steps run when the publisher processes the item, not at this call. Self-targeted skills
        /// are also executed directly.
        /// </summary>
        private void OnReturnToBattleSkill(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions.SkillDefinition skill, SelectedItem selectedItem)
        {
            var shouldSelfTarget = skill.Activity.IsSelfTargetedActivity() ;
            var item = selectedItem.Entity;

            CloseInventory();

            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                mGameworldInstance.VisualizationPublisher.Publish(
                    new ActionAsVisualizationItem(
                        () =>
                        {
                            mSelection.SelectSkill(skill, item, false);
                            mSelection.SetTargetMode(TargetMode.Active);
                            mSelection.EnterSkillModeOfActiveSkill();
                            mSelection.SetDecoyItem(item);
                            mSelection.SelectFirstTargetOfActiveSkill();
                        }));
            }

            if (shouldSelfTarget)
            {
                OnSelfTargetedSkill(skill, selectedItem);
            }
        }
        
        /// <summary>
        /// For the two unload-ammo skills, returns the icon of the ammo template named by the
        /// weapon's caliber. Any other skill, a missing component or template, or an empty icon
        /// path gives "", which matches PickItem's default.
        /// </summary>
        private string GetWeaponIconPath(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions.SkillDefinition skill, SelectedItem selectedItem)
        {
            if (skill.Id == GameLogicIDs.Skills.UnloadAmmoBattle || skill.Id == GameLogicIDs.RestingSkills.UnloadAmmo)
            {
                if (selectedItem.Entity.TryGetComponent(out Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.WeaponDefinitionComponent weaponDefinition))
                {
                    if (mGameworldInstance.StaticData.GameData.EntityDefinitions.TryGetTemplate(weaponDefinition.Caliber, out Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityTemplate ammo))
                    {
                        if (ammo.HasComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.ItemInfoComponent>())
                        {
                            var itemInfoComponent = ammo.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.ItemInfoComponent>();
                            if (!string.IsNullOrEmpty(itemInfoComponent.GameIconPath))
                            {
                                return itemInfoComponent.GameIconPath;
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Inventory-slot activities pick the item with SkillExecution purpose so the next drop
        /// chooses the target slot. An optional icon, the ammo icon for unloading, replaces the
        /// item's own.
        /// </summary>
        private void OnKeepInventoryOpenSkill(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions.SkillDefinition skill, SelectedItem selectedItem, string alternateIconPath)
        {
            var shouldSelfTarget = skill.Activity.IsSelfTargetedActivity();
            var item = selectedItem.Entity;

            if (skill.Activity.IsInventorySlotActivity())
            {
                PickItem(selectedItem, SelectedItemPurpose.SkillExecution, alternateIconPath);
            }

            mSelection.SelectSkill(skill, item, false);

            if (shouldSelfTarget)
            {
                OnSelfTargetedSkill(skill, selectedItem);
            }
        }

        /// <summary>
        /// Builds a trigger context holding the player participant as source and the item's owner
        /// as target.
        /// </summary>
        private void OnSelfTargetedSkill(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions.SkillDefinition skill, SelectedItem selectedItem)
        {
            var item = selectedItem.Entity;
            var target = selectedItem.AgentEntity;
            var source = mInventoryManager.GetPlayerParticipant(mSelection);

            var triggerContext = new SerializableActivityContext();
            triggerContext.AddNumber(TriggerActivity.ContextEntries.InventorySource, source.Id);
            triggerContext.AddNumber(TriggerActivity.ContextEntries.InventoryTarget, target.Id);

            // When the item belongs to the player participant, the owner activates the skill on
            // itself with no target entity. Otherwise the player acts on the other owner.
            if (source == target)
            {
                mSelection.MissionCommands.ActivateSkill(
                    skill.Activity, target,
                    target.GetAgentGridPosition(),
                    null, item, 0,
                    triggerContext);
            }
            else
            {
                mSelection.MissionCommands.ActivateSkill(
                    skill.Activity, source,
                    source.GetAgentGridPosition(),
                    target, item, 0,
                    triggerContext);
            }

            // Any pending action is aborted once the skill has been issued.
            AbortAction();
        }

        /// <summary>
        /// The drag-and-drop label always shows the translated skill name, whichever branch
        /// follows.
        /// </summary>
        private void OnContextMenuSkillActivated()
        {
            var skill = mInventoryManager.SelectedContextMenuSkill.Skill;
            var selectedItem = mInventoryManager.SelectedContextMenuSkill.SelectedItem;
            var keepInventoryOpen = KeepInventoryOpenAfterSkill(skill);

            mInventoryManager.DragAndDropController.SetText(LocalizationManager.Translate(skill.Name));

            if (keepInventoryOpen)
            {
                // The icon is only computed for skills that keep the inventory open, since only
                // that path picks the item.
                var icon = GetWeaponIconPath(skill, selectedItem);
                OnKeepInventoryOpenSkill(skill, selectedItem, icon);
            }        
            else
            {
                OnReturnToBattleSkill(skill, selectedItem);
            }
        }

        /// <summary>
        /// The inventory stays open for every skill on the world map, and elsewhere only for
        /// inventory-owner, inventory-slot or self-targeted activities. For example, a battle skill
        /// that is none of these returns false, so the inventory closes and targeting continues in
        /// battle.
        /// </summary>
        private bool KeepInventoryOpenAfterSkill(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions.SkillDefinition skill)
        {
            return
                mGameworldInstance.LevelInformations.IsWorldMap
                || skill.Activity.IsInventoryOwnerActivity()
                || skill.Activity.IsInventorySlotActivity()
                || skill.Activity.IsSelfTargetedActivity();
        }

        /// <summary>
        /// The previous menu selection is cleared before anything else, so a stale skill cannot run
        /// on close.
        /// </summary>
        public void TryOpenContextMenu()
        {
            mInventoryManager.SelectedContextMenuSkill.Clear();
            // With no item hovered there is no menu; any action is aborted and the slot tooltip is
            // shown instead.
            if (HoveredItem.Entity == null)
            {
                AbortAction();
                DisplayToolTip(HoveredItem.Controller);
                return;
            }

            mContextMenuController =
                new InventoryContextMenuController(mGameworldInstance, mSelection, mInventoryManager, mInputManager, mSplitItemScreen, OnContextMenuClosed);

            // The menu receives HoveredItem.Copy() instead of the live HoveredItem. If Open
            // returns false, the code falls back to the tooltip path.
            if (mContextMenuController.Open(HoveredItem.Copy()))
            {
                return;
            }
            AbortAction();
            DisplayToolTip(HoveredItem.Controller);
        }

        /// <summary>
        /// Unsubscribes events, unregisters inputs, then lets the base class dispose.
        /// </summary>
        public override void Dispose()
        {
            mMissionViewModel.OnActionStartEvent -= OnActionStart;
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            mInputActionList.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Does nothing when the inventory is already closed. Index -1 deselects the current skill.
        /// </summary>
        public void CloseInventory()
        {
            if (!Equals(mInventoryManager.IsInventoryOpen(), true))
            {
                return;
            }

            mSelection.SelectSkillByIndex(-1);

            // UI focus is kept while the resting input map is active and cleared otherwise.
            if (!mInputManager.IsInputMapActive(InventoryInputMaps.Resting))
            {
                UnityEventSystem.Instance.SetSelectedUIElement(null);
            }

            // An open context menu is closed explicitly, and the field is reset here as well.
            if (mContextMenuController != null)
            {
                mContextMenuController.Close();
                mContextMenuController = null;
            }

            if (InventoryCloseAction != null)
            {
                InventoryCloseAction();
                InventoryCloseAction = null;
            }
        }

        /// <summary>
        /// With the modifier held, the pick action becomes a send.
        /// </summary>
        private void PickItem()
        {
            if (mIsSendItemModifierKeyPressed)
            {
                SendItem();
                return;
            }

            // Only one item can be picked at a time, so a second pick is ignored.
            if (mInventoryManager.PickedItem.Entity != null)
            {
                return;
            }
            if (mInventoryManager.HoveredItem.Controller == null || mInventoryManager.HoveredItem.Entity == null)
            {
                return;
            }

            if (IsHoveredItemInteractable())
            {
                PickItem(mInventoryManager.HoveredItem, SelectedItemPurpose.DragAndDrop);
            }
        }

        /// <summary>
        /// An item is interactable only if its entity has an InventoryItemInteractionComponent.
        /// </summary>
        private bool IsHoveredItemInteractable()
        {
            if (mInventoryManager.HoveredItem.Entity != null &&
                mInventoryManager.HoveredItem.Entity
                .HasComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.InventoryItemInteractionComponent>())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts a pick in the inventory manager, pushes the PickedItem input map and keeps its
        /// handle so the map can be popped when the pick ends.
        /// </summary>
        private void PickItem(SelectedItem selectedItem, SelectedItemPurpose purpose, string alternateIconPath = "")
        {
            mInventoryManager.PickItem(selectedItem.Controller, selectedItem.AgentEntity, purpose, alternateIconPath);
            mPickedItemInputHandle = mInputManager.PushMap(InventoryInputMaps.PickedItem);
            DisplayToolTip(selectedItem.Controller);
        }

        /// <summary>
        /// If nothing is picked, only the input state is reset.
        /// </summary>
        private void DropPickedItem()
        {
            if (PickedItem.Entity == null)
            {
                CancelPickedItemMove();
                return;
            }

            // Hovering over neither an owner nor an item leaves the pick active.
            if (HoveredItem.AgentEntity == null && HoveredItem.Entity == null)
            {
                // nothing to do
                return;
            }

            // A context skill waiting for a drop target takes priority over a plain move.
            if (TryExecuteContextSkill(PickedItem, HoveredItem))
            {
                CancelPickedItemMove();
                return;
            }

            // An empty hovered slot receives the item; an occupied one merges stacks or swaps.
            // Dropping onto the same item moves nothing. In every case the pick ends below.
            if (HoveredItem.Controller != null && !ItemsAreTheSame(PickedItem, HoveredItem))
            {
                if (HoveredItem.Entity == null)
                {
                    MoveItemToSlot(PickedItem, HoveredItem);
                }
                else
                {
                    TryToMergeStacksOrSwapItems(PickedItem, HoveredItem);
                }
            }
            CancelPickedItemMove();
        }

        /// <summary>
        /// Safe to call repeatedly: without a picked entity it returns before popping the map.
        /// </summary>
        private void CancelPickedItemMove()
        {
            if (PickedItem.Entity == null)
            {
                // nothing to do
                return;
            }

            mInputManager.PopMap(mPickedItemInputHandle);
            mPickedItemInputHandle = null;

            AbortAction();
            PickedItem.Clear();
        }

        /// <summary>
        /// Extends the base move by also ending any pick.
        /// </summary>
        public override void MoveItemToInventory(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity item, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity source, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target)
        {
            base.MoveItemToInventory(item, source, target);
            mInputManager.PopMap(mPickedItemInputHandle);
            mPickedItemInputHandle = null;
            PickedItem.Clear();
        }

        /// <summary>
        /// Returns false when no context-menu skill is selected or the active skill is neither an
        /// inventory-owner nor an inventory-slot activity. Otherwise it returns true even if
        /// activation fails, and the caller then ends the pick without moving anything.
        /// </summary>
        private bool TryExecuteContextSkill(SelectedItem pickedItem, SelectedItem hoveredItem)
        {
            if (mInventoryManager.SelectedContextMenuSkill.Skill == null)
            {
                return false;
            }

            var isInventoryOwnerActivity =
                pickedItem.Entity != null &&
                mSelection.ActiveEntity.ActiveSkill.Skill != null &&
                mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity();
            var isInventorySlotActivity =
                mSelection.ActiveEntity.ActiveSkill.Skill != null &&
                mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventorySlotActivity();

            if (isInventoryOwnerActivity || isInventorySlotActivity)
            {
                var triggerContext = mInventoryManager.SelectedContextMenuSkill.TriggerContext;
                var hoveredSlotIndex = hoveredItem.SlotIndex;

                // A hovered item without a slot reports slot id -1. The slot index is added only
                // when it is 0 or more.
                var hoveredSlotId = -1;
                if (hoveredItem.Slot != null)
                {
                    hoveredSlotId = hoveredItem.Slot.Id;
                }

                triggerContext.AddNumber(TriggerActivity.ContextEntries.InventoryTargetSlotId, hoveredSlotId);

                if (hoveredSlotIndex >= 0)
                {
                    triggerContext.AddNumber(TriggerActivity.ContextEntries.InventoryTargetSlotIndex, hoveredSlotIndex);
                }

                var activity = mSelection.ActiveEntity.ActiveSkill.Skill.Activity;
                var executor = mInventoryManager.GetPlayerParticipant(mSelection);
                var targetPosition = IntVector2D.InvalidVector;

                var itemToUseInSkill = PickedItem.Entity;
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity source;
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target;
                // Slot activities target the hovered item's owner; owner activities target the
                // hovered squad-panel entity. In both cases the source is the picked item's owner.
                if (mSelection.ActiveEntity.ActiveSkill.Skill
                    .Activity.IsInventorySlotActivity())
                {
                    source = pickedItem.AgentEntity;
                    target = hoveredItem.AgentEntity ;
                }
                else
                {
                    source = pickedItem.AgentEntity;
                    target = mInventoryManager.HoveredSquadPanelEntity;
                }
                triggerContext.AddNumber(TriggerActivity.ContextEntries.InventorySource, source.Id);
                triggerContext.AddNumber(TriggerActivity.ContextEntries.InventoryTarget, target.Id);

                // The player participant executes the skill with an invalid grid position and the
                // picked entity as the item. On success, the pending action is aborted and the
                // resting-skill entity becomes the active entity again.
                if (mSelection.MissionCommands.ActivateSkill(activity, executor, targetPosition, target, itemToUseInSkill, 0, triggerContext).SkillWasSuccessful)
                {
                    AbortAction();
                    mSelection.SetActiveEntity(mSelection.RestingSkillSelectedEntity.VisualEntity, false, false);
                }

                return true;
            }

            return false;
        }
    }
}
