/*
 * Drives one inventory slot widget. The constructor builds an InventoryItemPanelView under the
 * given parent, forwards its drop and pointer enter/exit events to the inventory UI manager, and
 * starts the slot empty. SetItem swaps the shown view model, reloads the background and icon
 * sprites through a LocalResourceLoader, and rebinds quantity, modification and durability values
 * so the badges follow the model. Sprites come from path conventions, with generic slot textures
 * as fallbacks when a resource does not load. Dispose must come last, because it nulls the view
 * that Show, Hide, SetItem and the other view members read.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;

using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.Utilities;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Inventory {
    public class InventoryItemUiController : INavigableInventoryObject, IDisposable {
        public int SlotIndex { get; private set; }
        public Slot Slot { get; private set; }
        public Entity Owner { get; private set; }

        public INavigableViewModel ViewModel {
            get { return mViewModel; }
        }

        /// <summary>
        /// Reads the view object's own active flag, so a slot built with hideConstantly reports
        /// hidden from construction on.
        /// </summary>
        public bool IsHidden {
            get { return !mView.gameObject.activeSelf; }
        }

        private readonly LocalResourceLoader mLocalResourceLoader;
        private IInventoryItemViewModel mViewModel;
        private InventoryItemPanelView mView;
        private Transform mParent;
        private IPrivivioUILayer mLayer;
        private IGameworldInstance mGameworldInstance;
        private readonly IInputManager mInputManager;
        private BindingRepository mBindings;
        /// <summary>
        /// When true, an empty slot without a loadable watermark gets the double-slot empty
        /// texture.
        /// </summary>
        private bool mIsTwoSlotDefaultItem;
        /// <summary>
        /// When true, Show falls through to Hide, so the slot stays hidden whatever callers do.
        /// </summary>
        private bool mHideConstantly;
        /// <summary>
        /// Optional sprite path shown in an empty slot before the generic empty texture is tried.
        /// </summary>
        private string mWatermarkPath;
        private IInventoryUiManager mInventoryUiManager;

        public InventoryItemUiController(IGameworldInstance instance, IInventoryUiManager uiManager, IInputManager inputManager, Transform parent, IPrivivioUILayer layer, bool isTwoSlotDefaultItem, bool hideConstantly, string watermarkPath, Slot slot, int index, Entity owner) {
            Owner = owner;
            Slot = slot;
            SlotIndex = index;
            mWatermarkPath = watermarkPath;
            mGameworldInstance = instance;
            mInputManager = inputManager;
            mInventoryUiManager = uiManager;

            mLayer = layer;
            mLocalResourceLoader = new LocalResourceLoader();
            mParent = parent;

            mBindings = new BindingRepository();

            mIsTwoSlotDefaultItem = isTwoSlotDefaultItem;
            mHideConstantly = hideConstantly;

            mView = new InventoryItemPanelView();
            // Passing false keeps the view's local layout values instead of adjusting them to
            // preserve its world position.
            mView.gameObject.transform.SetParent(mParent, false);
            Show();

            // The manager receives this controller rather than the view, so it can read Slot,
            // SlotIndex, Owner and the item.
            mView.UIEventHandlers.OnDropEvent += (data) => {
                mInventoryUiManager.OnItemDrag(this);
            };

            mView.UIEventHandlers.OnPointerEnterEvent += (data) => {
                mInventoryUiManager.SetHoveredItem(this);
            };

            // Leaving clears the hover with null without checking which item is currently hovered.
            mView.UIEventHandlers.OnPointerExitEvent += (data) => {
                mInventoryUiManager.SetHoveredItem(null);
            };

            // Runs after the view exists, giving the empty background, the empty icon and an
            // initialized empty binding set.
            SetItem(null);
        }


        public void Show() {
            if (mHideConstantly) {
                Hide();
                return;
            }

            mView.gameObject.SetActive(true);
        }

        public void Hide() {
            mView.gameObject.SetActive(false);
        }

        public IPrivivioUILayer GetLayer() {
            return mLayer;
        }

        public RectTransform GetAnchor() {
            return mView.gameObject.GetComponent<RectTransform>();
        }

        public void Select() {
            // Stat selections are cleared before the event-system selection moves to this slot's
            // view.
            mInventoryUiManager.ClearAllStatSelections();

            // The null-conditional skips a disposed controller, and Unity's object truth test
            // skips a view whose GameObject was destroyed.
            if (mView?.gameObject) {
                UnityEventSystem.Instance.SetSelectedUIElement(mView.gameObject);
            }
        }

        public bool IsSelected() {
            // Compares by GameObject identity with the event system's current selection.
            return UnityEventSystem.Instance.CurrentSelectedUIElement == mView.gameObject;
        }

        public void DeSelect() {
        }

        public Entity GetItem() {
            if (mViewModel == null) {
                return null;
            }

            return mViewModel.Entity;
        }

        /// <summary>
        /// The model is assigned first because the background, icon and bindings all read
        /// mViewModel; passing null shows the empty slot.
        /// </summary>
        public void SetItem(IInventoryItemViewModel viewModel) {
            mViewModel = viewModel;
            SetBackgroundGraphic();
            mView.Icon.sprite = mViewModel == null ? GetNullItemIcon() : GetIcon();
            mView.Icon.SetNativeSize();
            // A null model matches neither type test, so both the ammo and armor images are
            // hidden.
            mView.ImageAmmo.gameObject.SetActive(mViewModel is InventoryItemFirearmViewModel);
            mView.ImageArmor.gameObject.SetActive(mViewModel is InventoryItemArmorViewModel);
            Bind();
        }

        private void SetBackgroundGraphic() {
            if (mViewModel == null) {
                // Empty slots use a fixed base path; CreateSpriteState appends the state suffixes.
                CreateSpriteState(mView.BackgroundImage, mView.Script, "UI/Textures/Inventory/ItemBg_Empty");
                return;
            }

            CreateSpriteState(mView.BackgroundImage, mView.Script, mViewModel.BackgroundPath);
        }

        /// <summary>
        /// Loads four sprites from one base path. For example, "UI/Textures/Inventory/ItemBg_Empty"
        /// yields ItemBg_Empty_Normal, which goes onto the image, and _Highlight, _Pressed and
        /// _Disabled, which become the Selectable's sprite-swap states.
        /// </summary>
        private void CreateSpriteState(Image image, Selectable selectable, string path) {
            SpriteState newState = new SpriteState();

            image.sprite = mLocalResourceLoader.LoadResource<Sprite>(path + "_Normal");
            newState.highlightedSprite = mLocalResourceLoader.LoadResource<Sprite>(path + "_Highlight");
            newState.pressedSprite = mLocalResourceLoader.LoadResource<Sprite>(path + "_Pressed");
            newState.disabledSprite = mLocalResourceLoader.LoadResource<Sprite>(path + "_Disabled");
            selectable.spriteState = newState;
        }

        private void Bind() {
            // Clearing drops the bindings to the previous model, and all three badges are hidden;
            // the bound callbacks show them again as the values require.
            mBindings.Clear();
            mView.TextAmount.gameObject.SetActive(false);
            mView.ModGroup.gameObject.SetActive(false);
            mView.DurabilityGroup.gameObject.SetActive(false);

            if (mViewModel != null) {
                mBindings.Bind(mViewModel.Quantity, SetQuantity);
                mBindings.Bind(mViewModel.HasModifications, SetModifications);
                mBindings.Bind(mViewModel.DurabilityState, SetDurability);
            }

            // Runs on every call, including the empty case, where no bindings were added.
            mBindings.Initialize();
        }

        /// <summary>
        /// The group shows only when the path from DurabilityIconPath loads a sprite; otherwise it
        /// is hidden and the old sprite stays assigned.
        /// </summary>
        private void SetDurability(int durabilityState) {
            string path = mViewModel.DurabilityIconPath.Value;
            Sprite sprite = mLocalResourceLoader.LoadResource<Sprite>(path);
            bool hasImage = sprite != null;
            mView.DurabilityGroup.gameObject.SetActive(hasImage);
            if (sprite != null) {
                mView.ImageDurability.sprite = sprite;
            }
        }

        private void SetModifications(bool hasModifications) {
            mView.ModGroup.gameObject.SetActive(hasModifications);
        }

        private void SetQuantity(int quantity) {
            // Armor shows its quantity scaled by its durability, rounded up: 10 at 0.45 gives
            // Ceiling(4.5) = 5.
            if (mViewModel is InventoryItemArmorViewModel) {
                quantity = (int) Math.Ceiling(quantity * mViewModel.Durability.Value);
            }

            mView.TextAmount.Text = quantity.ToString();
            // Firearms show their count even at zero, while other items show it only when it is
            // above zero.
            var show = mViewModel is InventoryItemFirearmViewModel || quantity > 0;
            mView.TextAmount.gameObject.SetActive(show);
        }

        /// <summary>
        /// Tries the watermark first and falls back to the single- or double-slot empty texture
        /// chosen by the slot's flag.
        /// </summary>
        private Sprite GetNullItemIcon() {
            string path;

            if (!string.IsNullOrEmpty(mWatermarkPath)) {
                path = mWatermarkPath;
                Sprite watermarkResult = mLocalResourceLoader.LoadResource<Sprite>(path);

                if (watermarkResult != null) {
                    return watermarkResult;
                }
            }

            path = mIsTwoSlotDefaultItem ? "UI/Textures/Misc/DoubleSlot_Empty" : "UI/Textures/Misc/SingleSlot_Empty";
            return mLocalResourceLoader.LoadResource<Sprite>(path);
        }

        /// <summary>
        /// Falls back to a default texture chosen by the item's own IsTwoSlotItem, not by the
        /// slot's flag.
        /// </summary>
        private Sprite GetIcon() {
            string path = mViewModel.IconPath;
            Sprite result = mLocalResourceLoader.LoadResource<Sprite>(path);

            if (result != null) {
                return result;
            }

            path = mViewModel.IsTwoSlotItem ? "UI/Textures/Misc/DoubleSlot_Default" : "UI/Textures/Misc/SingleSlot_Default";
            return mLocalResourceLoader.LoadResource<Sprite>(path);
        }

        public void Dispose() {
            if (mView != null) {
                // Detaching first takes the view out of the parent's layout at once, since Destroy
                // only takes effect at the end of the frame.
                mView.gameObject.transform.SetParent(null);
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }

            // mView is set to null above, so a second Dispose call skips the view part.
            mBindings.Dispose();
        }

        public void SetEnabled(bool enabled) {
            // Only the Selectable's interactable flag changes; visibility is left as it is.
            mView.Script.interactable = enabled;
        }
    }
}
