/*
 * Shows one entity's base inventory slot as a panel with a localized title and a close button. The
 * panel is parented either to a layout object (public constructor) or to an anchor transform
 * (protected constructor). Setup builds the view through Open and then hides it. Open creates an
 * InventorySlotUiController for the entity's BaseInventory slot and registers the entity as an
 * inventory participant. Update swaps in a new entity by disposing that slot controller and
 * creating a new one, and Dispose removes the view, the input subscription and the slot
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs;
using LocalizationManagment = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Inventory
{
    public class GenericInventoryUIController : AnUIController, IInventoryUiController, ICanSelectFirstUiElement
    {
        protected readonly IInventoryUiManager mInventoryManager;
        protected RectTransform mAnchor;
        protected IGameworldInstance mGameworldInstance;
        private readonly IInputManager mInputManager;
        protected IPrivivioUILayer mLayer;
        protected GameObject mLayout;
        /// <summary>
        /// Kept so that a name given before Open is still applied once the view exists.
        /// </summary>
        private string mObjectName;

        protected InventorySlotUiController mSlotController;
        protected GenericInventoryPanelView mView;
        
        protected IInventoryVisualEntity mVisualEntity;

        /// <summary>
        /// Layout mode: the layout object is moved onto the layer and becomes the view's parent in
        /// Layout.
        /// </summary>
        public GenericInventoryUIController(GameObject layout, IInventoryUiManager inventoryManager, IPrivivioUILayer layer, IInventoryVisualEntity visualEntity, IGameworldInstance gameworldInstance, IVisualEntityRegistry registry, IInputManager inputManager)
            : this(inventoryManager, layer, visualEntity, gameworldInstance, inputManager)
        {
            mLayout = layout;
        }

        /// <summary>
        /// Shared constructor; the view is not created here but in Open.
        /// </summary>
        private GenericInventoryUIController(IInventoryUiManager inventoryManager, IPrivivioUILayer layer, IInventoryVisualEntity visualEntity, IGameworldInstance gameworldInstance, IInputManager inputManager)
            : base(null)
        {
            mVisualEntity = visualEntity;
            mInventoryManager = inventoryManager;
            mGameworldInstance = gameworldInstance;
            mInputManager = inputManager;
            mLayer = layer;
        }

        /// <summary>
        /// Anchor mode for subclasses: with no layout object, Layout parents the view under this
        /// anchor.
        /// </summary>
        protected GenericInventoryUIController(RectTransform anchor, IInventoryUiManager inventoryManager, IPrivivioUILayer layer, IInventoryVisualEntity visualEntity, IGameworldInstance gameworldInstance, IVisualEntityRegistry registry, IInputManager inputManager)
            : this(inventoryManager, layer, visualEntity, gameworldInstance, inputManager)
        {
            mAnchor = anchor;
        }

        /// <summary>
        /// DisposeSlotController runs last and still reads mVisualEntity.Entity to remove the
        /// participant.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            mInputManager.ActiveControllerChanged -= OnControllerChanged;

            if (mView != null)
            {
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }

            DisposeSlotController();
        }

        /// <summary>
        /// Open builds the view and slot controller, then the panel starts hidden.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            Open();
            Show(false);
        }

        /// <summary>
        /// Must run before anything that uses mView. It assigns mGameObject so the base class and
        /// SetNameInternal can reach the view.
        /// </summary>
        public void Open()
        {
            mView = new GenericInventoryPanelView();
            mGameObject = mView.gameObject;
            SetNameInternal();

            mView.CloseButton.onClick.AddListener(Close);
            // The close button starts visible only when the last input came from mouse or
            // keyboard.
            mView.CloseButton.gameObject.SetActive(mInputManager.LastControllerWasMouseOrKeyboard());
            mInputManager.ActiveControllerChanged += OnControllerChanged;

            string title = GetName();
            mView.GenericInventoryTitle.Text = LocalizationManagment.LocalizationManager.Translate(title);

            CreateSlotController();
        }

        /// <summary>
        /// On each input device change the button follows the same mouse-or-keyboard rule, and it
        /// is also hidden while the simulation is a WorldMapSimulation.
        /// </summary>
        private void OnControllerChanged(InputType type)
        {
            bool isWorldMapOpen = mGameworldInstance.Simulation is WorldMapSimulation;
            mView.CloseButton.gameObject.SetActive(mInputManager.LastControllerWasMouseOrKeyboard() && !isWorldMapOpen);
        }

        /// <summary>
        /// A container name component takes precedence over the entity's own name; with no entity
        /// the result is empty.
        /// </summary>
        private string GetName()
        {
            string name = string.Empty;
            if (mVisualEntity == null || mVisualEntity.Entity == null)
            {
                return name;
            }
            Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.MultiLootContainerNameComponent nameComponent;
            if (mVisualEntity.Entity.TryGetComponent(out nameComponent))
            {
                name = nameComponent.Name;
                return name;
            }
            return mVisualEntity.Entity.GetName();
        }

        private void Close()
        {
            mInventoryManager.CloseInventory();
        }

        /// <summary>
        /// If the entity has no slot with the BaseInventory id, nothing is laid out, no slot
        /// controller exists and no participant is registered. Layout runs first so the anchor is
        /// in place before the slot controller fills it. The callback lets the slot controller ask
        /// for an immediate re-layout of the anchor.
        /// </summary>
        private void CreateSlotController()
        {
            var playerInventory = mVisualEntity.InventoryViewModel.Slots
                .FirstOrDefault(p => p.Slot.Id == GameLogicIDs.SlotIdentifiers.BaseInventory);

            if (playerInventory != null)
            {
                Layout();
                var anchor = mView.Anchor_InventorySlots;

                mSlotController = new InventorySlotUiController(mLayer, playerInventory, mGameworldInstance, anchor, mInventoryManager, mInputManager, () =>
                {
                    ForceReLayout(anchor);
                });

                mInventoryManager.AddParticipant(mVisualEntity.Entity, this);

                ForceReLayout(anchor);
            }
        }

        public void SelectFirstSelectableUIElement()
        {
            mInventoryManager.SelectFirstSelectableUIElement(this);
        }

        /// <summary>
        /// Rebuilds the anchor's layout immediately rather than waiting for the next layout pass.
        /// </summary>
        private void ForceReLayout(RectTransform anchor)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(anchor);
        }

        /// <summary>
        /// Null and non-inventory entities are ignored. The old slot controller is disposed before
        /// mVisualEntity is replaced, so the participant removed is the old entity.
        /// </summary>
        public void Update(IGenericVisualEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            if (entity is IInventoryVisualEntity)
            {
                DisposeSlotController();
                mVisualEntity = entity as IInventoryVisualEntity;
                CreateSlotController();
            }
        }

        private void DisposeSlotController()
        {
            mInventoryManager.RemoveParticipant(mVisualEntity.Entity);
            mSlotController?.Dispose();
            mSlotController = null;
        }

        /// <summary>
        /// The layout object is moved onto the layer and to its front each time; false keeps the
        /// view's local layout values under the new parent.
        /// </summary>
        private Transform Layout()
        {
            if (mLayout != null)
            {
                mLayer.TransferObject(mLayout);
                mLayer.MoveToFront(mLayout);
                mView.gameObject.transform.SetParent(mLayout.transform, false);
                return mLayout.transform;
            }
            mView.gameObject.transform.SetParent(mAnchor.transform, false);
            return mAnchor.transform;
        }

        public void SetGameObjectName(string name)
        {
            mObjectName = name;
            SetNameInternal();
        }

        private void SetNameInternal()
        {
            if (mGameObject != null)
            {
                mGameObject.name = mObjectName;
            }
        }

        /// <summary>
        /// Always a one-element list; the element is null when no base inventory slot was found.
        /// </summary>
        public IEnumerable<InventorySlotUiController> SlotController
        {
            get { return new List<InventorySlotUiController>() { mSlotController }; }
        }

        /// <summary>
        /// Returns the first key of the slot controller's Inventory, or null when there are none.
        /// </summary>
        public InventoryItemUiController GetFirstSelectableItemController()
        {
            return mSlotController.Inventory.SelectKeys().FirstOrDefault();
        }
    }
}
