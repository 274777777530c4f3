/*
 * Drives a floating drag-and-drop panel on the High UI layer that shows a text label and an item
 * icon. The constructor creates the view hidden and hooks a late-update handler. That handler
 * either follows the mouse while an item is picked or anchors the panel to the hovered item's
 * controller for other input. Show, ShowWithIcon and SetText are called by the rest of the
 * inventory UI to present the panel, and Dispose destroys it.
 */
using System;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs;
using LocalizationManagment = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.UIController.Inventory
{
    public class DragAndDropUiController : IDisposable
    {
        private readonly LocalResourceLoader mLocalResourceLoader;

        private UserInterface.DragAndDropObjectPanelView mView;
        private IInventoryUiManager mInventoryUiManager;
        private IPrivivioUILayer mLayer;
        private IInputController mInputController;

        public DragAndDropUiController(IInventoryUiManager inventoryUiManager, IInputController inputController)
        {
            mInventoryUiManager = inventoryUiManager;
            IUnityUIManager privivioUiManager = inventoryUiManager.UiManager;
            mInputController = inputController;

            // The view is moved onto the High layer so it draws above the inventory panels.
            mLayer = privivioUiManager.GetLayer(PrivivioUILayerId.High);
            mView = new UserInterface.DragAndDropObjectPanelView();
            mLocalResourceLoader = new LocalResourceLoader();

            mLayer.TransferObject(mView.gameObject);

            mView.gameObject.SetActive(false);

            // OnLateUpdate runs from the view's own event component, so positioning happens each
            // late update while the view exists.
            mView.gameObject.GetComponent<Dalvevio.Unity.UnityUI.UIEventHandlers>().OnLateUpdate += OnLateUpdate;
            SetDefaultText();
        }

        public void Dispose()
        {
            if (mView != null)
            {
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }
        }

        /// <summary>
        /// With a mouse, the panel follows the cursor in screen coordinates only while PickedItem
        /// is set. With any other input it is anchored to the hovered item's controller when one
        /// exists, and otherwise keeps its last anchor.
        /// </summary>
        private void OnLateUpdate()
        {
            if (mInputController.Mouse is RENSAREN.UnityCommons.Input.Mouse.MouseInputController)
            {
                if (mInventoryUiManager.PickedItem != null)
                {
                    var mousePosition = UnityEngine.Input.mousePosition;
                    mView.gameObject.transform.position =
                        new Vector3(mousePosition.x, mousePosition.y, 0);
                }
            }
            else
            {
                var selectedItem = mInventoryUiManager.HoveredItem;
                if (selectedItem.Controller != null)
                {
                    mView.UIRectAnchor.AnchorRect = selectedItem.Controller.GetAnchor();
                }
            }
        }

        public void SetText(string text)
        {
            mView.Text.Text = text;
        }

        public void SetDefaultText()
        {
            SetText(LocalizationManagment.LocalizationManager.Translate("Inventory.DragItem"));
        }

        public string GetText() { return mView.Text.Text; }

        /// <summary>
        /// Showing moves the panel to the front of its layer. Hiding resets the text to the
        /// default, so text set by SetText lasts only until the next hide.
        /// </summary>
        public void Show(bool show = true)
        {
            if (show)
            {
                mLayer.MoveToFront(mView.gameObject);
            }
            else
            {
                SetDefaultText();
            }
            mView.gameObject.SetActive(show);
        }

        /// <summary>
        /// Uses activeInHierarchy, so this is also false when a parent object is inactive.
        /// </summary>
        public bool IsVisible()
        {
            return mView.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// A two-slot item uses IconTwoSlot and hides Icon; a one-slot item does the reverse. When
        /// alternateIconPath is given, that sprite always goes to the single Icon and IconTwoSlot
        /// is hidden, regardless of IsTwoSlot.
        /// </summary>
        public void ShowWithIcon(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.ItemInfoComponent component, string alternateIconPath)
        {
            var firstIcon = component.IsTwoSlot ? mView.IconTwoSlot : mView.Icon;
            var secondIcon = component.IsTwoSlot ? mView.Icon : mView.IconTwoSlot;

            if (alternateIconPath.IsEmpty())
            {
                firstIcon.sprite = mLocalResourceLoader.LoadResource<Sprite>(component.GameIconPath);
            }
            else
            {
                firstIcon = mView.Icon;
                secondIcon = mView.IconTwoSlot;
                firstIcon.sprite = mLocalResourceLoader.LoadResource<Sprite>(alternateIconPath);
            }

            firstIcon.gameObject.SetActive(true);
            secondIcon.gameObject.SetActive(false);

            Show();
        }
    }
}
