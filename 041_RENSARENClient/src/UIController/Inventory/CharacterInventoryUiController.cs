/*
 * Shows one character's inventory panel. The constructor places the panel inside the given layout
 * on a UI layer and pushes the inventory audio state. It then subscribes to controller and
 * selection changes and creates the optional character-info panel. Finally it binds the entity's
 * slot view models, so each added slot gets an InventorySlotUiController placed at an anchor
 * chosen by slot id. The controller registers itself with the inventory UI manager as the
 * participant for its entity. When the active or resting-skill entity changes to an inventory
 * entity, the participant entry is updated; if cycling is enabled, the slot controllers are
 * rebuilt. Dispose reverses the setup.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System;

namespace RENSAREN.Client.UIController.Inventory
{
    public class CharacterInventoryUiController : IDisposable, IInventoryUiController
    {
        private         CharacterPanelView        mCharacterPanelView;
        private         BindingRepository  mBindings;
        private         CharacterInfoUiController mCharacterInfoController;
        private         IInventoryUiManager       mInventoryUiManager;
        private         bool                      mFirstSetup;
        private         IPrivivioUILayer             mLayer;
        /// <summary>
        /// Panel position inside the layer, captured by DisposeData. A value of -1 means nothing
        /// has been captured yet, and Setup then skips MoveToIndex.
        /// </summary>
        private         int                       mSiblingIndex          = -1;
        private         GameObject                mLayoutObjectInstance;
        private         bool                      mCanCycleThroughMercenaries;
        /// <summary>
        /// Set by HideCharacterInfo; once it is true, ShowCharacterInfo stays false for this
        /// instance.
        /// </summary>
        private         bool                      mHideCharacterInfo;
        private         bool                      mIsResting;
        private         bool                      mShowCloseButton;
        /// <summary>
        /// Controller of the base-inventory slot, assigned in OnSlotAdded and read by
        /// GetFirstSelectableItemController.
        /// </summary>
        private         InventorySlotUiController mBaseInventoryController;
        private         IInventoryVisualEntity    mVisualEntity;

        /// <summary>
        /// One controller per bound slot view model. OnSlotAdded adds to it, OnSlotRemoved removes
        /// from it and DisposeData empties it.
        /// </summary>
        private readonly List<InventorySlotUiController> mController = new List<InventorySlotUiController>();
        private readonly IGameworldInstance       mGameworldInstance;
        private readonly ISelection               mSelection;
        private readonly IInputManager            mInputManager;
        private readonly IBattleAudioManager      mAudioManager;

        public GameObject GameObject { get { return mCharacterPanelView.gameObject; } }

        public CharacterInventoryUiController(CharacterPanelView characterPanelView, 
            GameObject layout, 
            IInventoryUiManager inventoryUiManager,
            IPrivivioUILayer layer, 
            ISelection selection, 
            IInventoryVisualEntity visualEntity,
            IGameworldInstance gameworldInstance,
            IInputManager inputManager,
            IBattleAudioManager audioManager,
            bool canCycleThroughMercenaries = false, 
            bool isResting = false, 
            bool showCloseButton = true)
        {
            mCharacterPanelView = characterPanelView;
            mBindings = new BindingRepository();
        
            mLayoutObjectInstance = layout;
            mInventoryUiManager = inventoryUiManager;
            mLayer = layer;
            mSelection = selection;
            mVisualEntity = visualEntity;
            mGameworldInstance = gameworldInstance;
            mInputManager = inputManager;
            mAudioManager = audioManager;
            mCanCycleThroughMercenaries = canCycleThroughMercenaries;
            // The inventory audio state pushed here is paired with the Pop at the start of
            // Dispose.
            mAudioManager.Push<AudioParameters.GlobalState>(AudioParameters.@global, AudioParameters.GlobalState.inventory);
            mIsResting = isResting;
            mShowCloseButton = showCloseButton;
        
            Setup();
        }

        public void Dispose()
        {
            // Teardown order: pop the audio state, then dispose the slot controllers (DisposeData
            // also calls AbortAction on the manager). Next the participant is removed, the panel
            // and the info controller are destroyed, and event handlers and bindings are released.
            mAudioManager.Pop<AudioParameters.GlobalState>(AudioParameters.@global);

            DisposeData();
            
            // Removal uses the current mVisualEntity, which EntityChanged may have replaced since
            // construction.
            mInventoryUiManager.RemoveParticipant(mVisualEntity.Entity);
            if (mCharacterPanelView != null)
            {
                UnityEngine.Object.Destroy(mCharacterPanelView.gameObject);
                mCharacterPanelView = null;
            }

            if (mCharacterInfoController != null)
            {
                mCharacterInfoController.Dispose();
                mCharacterInfoController = null;
            }

            
            mInputManager.ActiveControllerChanged -= OnControllerChanged;

            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.RestingSkillSelectedEntity.OnTargetChanged -= OnSelectedEntityChanged;
            mBindings.Dispose();
        }

        public IEnumerable<InventorySlotUiController> SlotController { get { return mController; } }

        public InventoryItemUiController GetFirstSelectableItemController()
        {
            // Returns null when no base-inventory slot controller exists or when its key sequence
            // is empty.
            return mBaseInventoryController?.Inventory.SelectKeys().FirstOrDefault();
        }

        public void SetCloseButtonVisibility(bool isEnabled) {
            mCharacterPanelView.CloseButton.gameObject.SetActive(isEnabled);
        }

        /// <summary>
        /// Clears any earlier bindings and binds the entity's slot collection hierarchically, so
        /// OnSlotAdded and OnSlotRemoved follow slot changes.
        /// </summary>
        void Bind()
        {
            mBindings.Clear();
            mBindings.BindHierarchical<ISlotsViewModel>(mVisualEntity.InventoryViewModel.Slots, 
                OnSlotAdded, 
                OnSlotRemoved);
            mBindings.Initialize();
        }

        /// <summary>
        /// Moves the layout onto the layer and to the front, then parents the panel into it. The
        /// false argument to SetParent keeps local layout values rather than the world position.
        /// The sibling index is restored only after DisposeData has recorded one. Registering as
        /// the manager's participant is the last step, after the slots are bound.
        /// </summary>
        void Setup()
        {
            mLayer.TransferObject(mLayoutObjectInstance);
            mLayer.MoveToFront(mLayoutObjectInstance);
            mCharacterPanelView.gameObject.transform.SetParent(mLayoutObjectInstance.transform, false);
            if (mSiblingIndex >= 0)
            {
                mLayer.MoveToIndex(mCharacterPanelView.gameObject, mSiblingIndex);
            }
            mCharacterPanelView.CloseButton.onClick.AddListener(Close);

            // Applied once for the current controller before subscribing, so the close button
            // starts out in the correct state.
            OnControllerChanged(mInputManager.GetLastActiveControllerType());

            mInputManager.ActiveControllerChanged += OnControllerChanged;
            
            mCharacterPanelView.InventoryTitle.Text = LocalizationManager.Translate("Inventory.Equipment");

            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.RestingSkillSelectedEntity.OnTargetChanged += OnSelectedEntityChanged;

            CreateCharacterInfo();
            SetupCharInfo();
            Bind();
            mInventoryUiManager.AddParticipant(mVisualEntity.Entity, this);
        }

        private void OnControllerChanged(InputType type)
        {
            // The close button shows only when the last input was mouse or keyboard, the panel is
            // not in resting mode and the constructor allowed it. The type argument is ignored;
            // the input manager's last controller decides instead.
            mCharacterPanelView.CloseButton.gameObject.SetActive(mInputManager.LastControllerWasMouseOrKeyboard() && !mIsResting && mShowCloseButton);
        }

        /// <summary>
        /// Creates the info controller at most once, on the Anchor_CharDetails transform, while
        /// ShowCharacterInfo is true. Otherwise it hides that anchor. An existing controller is
        /// kept unchanged.
        /// </summary>
        void CreateCharacterInfo()
        {
            if (ShowCharacterInfo)
            {
                if (mCharacterInfoController == null)
                {
                    mCharacterPanelView.Anchor_CharDetails.gameObject.SetActive(true);
                    var anchor = mCharacterPanelView.Anchor_CharDetails.RectTransform;
                    mCharacterInfoController = new CharacterInfoUiController(anchor, mInventoryUiManager, mVisualEntity);
                }
            }
            else
            {
                mCharacterPanelView.Anchor_CharDetails.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// True only for player agents, and only until HideCharacterInfo is called.
        /// </summary>
        bool ShowCharacterInfo { get { return mVisualEntity.Entity.IsPlayerAgent() && !mHideCharacterInfo; } }

        public void HideCharacterInfo()
        {
            mHideCharacterInfo = true;
            mCharacterPanelView.Anchor_CharDetails.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the translated entity name. Then either creates the info controller when none
        /// exists yet, or refreshes the existing one with the current entity. The as-cast passes
        /// null if the entity is not an IVisualEntity.
        /// </summary>
        private void SetupCharInfo()
        {
            if (mVisualEntity != null)
            {
                mCharacterPanelView.CharacterName.Text = LocalizationManager.Translate(mVisualEntity.Entity.GetName());
            }
            if (mCharacterInfoController == null)
            {
                CreateCharacterInfo();
                return;
            }
            mCharacterInfoController.Update(mVisualEntity as IVisualEntity);
        }

        private void OnSlotRemoved(ISlotsViewModel viewModel)
        {
            // Matched by view-model reference; a view model with no controller is ignored.
            var controller = mController.Find(p => p.ViewModel == viewModel);
            if (controller != null)
            {
                controller.Dispose();
                mController.Remove(controller);
            }
        }

        private void OnSlotAdded(ISlotsViewModel viewModel, BindingRepository bindings)
        {
            // Each slot controller is placed at the anchor from GetAnchor and receives
            // ForceReLayout as a callback.
            var buildUiButton = new InventorySlotUiController(mLayer,viewModel, mGameworldInstance, GetAnchor(viewModel), mInventoryUiManager, mInputManager, ForceReLayout);
            mController.Add(buildUiButton);
            // The base-inventory slot is remembered so its items can be reached through
            // GetFirstSelectableItemController.
            if (viewModel.Slot.Id == GameLogicIDs.SlotIdentifiers.BaseInventory)
            {
                mBaseInventoryController = buildUiButton;
            }
            // Rebuilds the layout immediately so the new slot is reflected in the panel's size.
            ForceReLayout();
        }

        /// <summary>
        /// Maps each equipment slot id to its paperdoll anchor; Hand maps only to the first weapon
        /// anchor. Any other id, including the base inventory, goes to the general inventory-slots
        /// container.
        /// </summary>
        private RectTransform GetAnchor(ISlotsViewModel viewModel)
        {
            switch (viewModel.Slot.Id)
            {
                case GameLogicIDs.SlotIdentifiers.Head:
                    return mCharacterPanelView.PaperdollGroup.Anchor_HeadSlot;
                case GameLogicIDs.SlotIdentifiers.Body:
                    return mCharacterPanelView.PaperdollGroup.Anchor_BodySlot;
                case GameLogicIDs.SlotIdentifiers.Leg:
                    return mCharacterPanelView.PaperdollGroup.Anchor_LegSlot;
                case GameLogicIDs.SlotIdentifiers.Unique:
                    return mCharacterPanelView.PaperdollGroup.Anchor_UniqueSlot;
                case GameLogicIDs.SlotIdentifiers.Hand:
                    return mCharacterPanelView.PaperdollGroup.Anchor_WeaponSlot_01;
                case GameLogicIDs.SlotIdentifiers.Backpack:
                    return mCharacterPanelView.PaperdollGroup.Anchor_BackpackSlot;
                default:
                    return mCharacterPanelView.Anchor_InventorySlots.RectTransform;
            }
        }

        private void ForceReLayout()
        {
            // Rebuilds the panel's root RectTransform now instead of waiting for Unity's next
            // layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(GameObject.GetComponent<RectTransform>());
        }

        void Close()
        {
            // Closing is delegated to the manager; this method does not dispose anything itself.
            mInventoryUiManager.CloseInventory();
        }

        void OnSelectedEntityChanged(object sender, EventArgs e)
        {
            // Does nothing when the resting-skill target is already the displayed entity.
            // Otherwise the entity is switched without aborting the current action, because
            // executeAbortAction is false.
            if (mVisualEntity.Entity == mSelection.RestingSkillSelectedEntity.Entity) return;
            EntityChanged(mSelection.RestingSkillSelectedEntity.VisualEntity, false);
            // If an item is currently picked up, the drag-and-drop visual is shown again after the
            // switch; showItem is always true here.
            bool showItem = true;

            if (mInventoryUiManager != null)
            {
                if (mInventoryUiManager.PickedItem?.Entity != null)
                {
                    if (mInventoryUiManager.DragAndDropController != null)
                    {
                        mInventoryUiManager.DragAndDropController.Show(showItem);
                    }
                }
            }
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            // Uses the default path, which aborts the manager's current action, but only when
            // cycling is enabled, because only then does DisposeData run.
            EntityChanged(mSelection.ActiveEntity.VisualEntity);
        }

        /// <summary>
        /// Entities that are not inventory entities are ignored. For an inventory entity,
        /// mVisualEntity and the manager's participant entry are always updated. The name, the info
        /// panel and the slot controllers are rebuilt only when cycling through mercenaries is
        /// enabled.
        /// </summary>
        void EntityChanged(IGenericVisualEntity visualEntity, bool executeAbortAction = true)
        {
            if (visualEntity is IInventoryVisualEntity)
            {
                var oldEntity = mVisualEntity;
                mVisualEntity = visualEntity as IInventoryVisualEntity;

                if (mCanCycleThroughMercenaries)
                {
                    DisposeData(executeAbortAction);

                    SetupCharInfo();
                    Bind();
                }
                mInventoryUiManager.UpdateParticipant(oldEntity, mVisualEntity);
            }
        }

        public void SetGameObjectName(string name)
        {
            mCharacterPanelView.gameObject.name = name;
        }

        private void AbortAction() {
            mInventoryUiManager.AbortAction();
        }

        /// <summary>
        /// Records the panel's sibling index for a later Setup, optionally aborts the manager's
        /// action, then disposes and clears all slot controllers. Bindings are not touched here;
        /// Bind clears them before rebinding.
        /// </summary>
        private void DisposeData(bool executeAbortAction = true) {
            if (mCharacterPanelView != null) {
                mSiblingIndex = mLayer.GetSiblingIndex(mCharacterPanelView.gameObject);
            }
            if (executeAbortAction) {
                AbortAction();
            }
            foreach (var controller in mController) {
                controller.Dispose();
            }
            mController.Clear();
        }
    }
}
