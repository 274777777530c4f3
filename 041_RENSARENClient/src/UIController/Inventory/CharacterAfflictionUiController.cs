/*
 * Builds one affliction entry view under a given parent, sets its icon from the view model's icon
 * path, and shows this controller's tooltip while the pointer is over it. Selection is read from
 * and written to the shared UnityEventSystem by comparing against the view's game object. DeSelect
 * does nothing, so the selection changes only when another element is selected. Dispose detaches
 * the view's game object and destroys it.
 */
using System;
using Dalvevio.Unity;
using Dalvevio.Unity.UnityUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.Utilities;

namespace RENSAREN.Client.UIController.Inventory
{
    public class CharacterAfflictionUiController : INavigableInventoryObject
    {
        private CharacterAfflictionEntryPanelView mView;
        private readonly ICharacterStatusViewModel mViewModel;


        public CharacterAfflictionUiController(ICharacterStatusViewModel viewModel, IInventoryUiManager uiManager, UnityEngine.RectTransform parent)
        {
            mViewModel = viewModel;
            mView = new CharacterAfflictionEntryPanelView();
            // Passing false keeps the view's local layout values instead of preserving its world
            // position under the new parent.
            mView.gameObject.transform.SetParent(parent,false);
           
            SetIcon(viewModel.IconPath);
            
            // Register event handlers
            mView.UIEventHandlers.OnPointerEnterEvent += (data) => uiManager.DisplayToolTip(this);
            // Passing null to DisplayToolTip removes the tooltip.
            mView.UIEventHandlers.OnPointerExitEvent += (data) => uiManager.DisplayToolTip(null);

            // Make sure we're only showing status that set as visible in the ui
            mView.gameObject.SetActive(viewModel.IsVisibleInUi);
        }
        

        public bool IsSelected()
        {
            return UnityEventSystem.Instance.CurrentSelectedUIElement == mView.gameObject;
        }

        public void DeSelect()
        {
//            NOP
        }

        public INavigableViewModel ViewModel { get { return mViewModel; } }
        public void Select()
        {
            var selectableObject = mView?.gameObject;
            if (selectableObject != null)
            {
                UnityEventSystem.Instance.SetSelectedUIElement(selectableObject);
            }
        }

        private void SetIcon(string iconPath)
        {
            var loader = new LocalResourceLoader();
            // A null or empty path clears the sprite and skips loading.
            if (!string.IsNullOrEmpty(iconPath))
            {
                mView.Icon.sprite = loader.LoadResource<UnityEngine.Sprite>(iconPath);
            }
            else
            {
                mView.Icon.sprite = null;
            }
        }

        public void Dispose()
        {
            // Detaching first takes the view out of the parent right away, because Unity's Destroy
            // takes effect only at the end of the frame.
            mView.gameObject.transform.SetParent(null);
            UnityEngine.Object.Destroy(mView.gameObject);
        }
    }
}
