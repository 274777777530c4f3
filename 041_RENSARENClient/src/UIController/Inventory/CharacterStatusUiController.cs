/*
 * Drives one status entry through the ICharacterStatusPanel it is given. It fills in the icon,
 * translated name and tint from the view model, and shows the entry only when the view model marks
 * it visible in the UI. The panel's Image, if present, is a highlight that is transparent by
 * default and takes the default color on Select or pointer enter. Both of those first ask the
 * inventory manager to clear all stat selections. Pointer exit removes the highlight and the
 * tooltip. Selection state is kept by the panel, and this controller takes ownership of the panel,
 * which it detaches and disposes in Dispose.
 */
using Dalvevio.Unity.UnityUI;
using UnityEngine.EventSystems;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;


namespace RENSAREN.Client.UIController.Inventory
{
    public class CharacterStatusUiController : INavigableInventoryObject
    {

        
        private readonly ICharacterStatusPanel mPanel;
        private readonly ICharacterStatusViewModel mViewModel;
        private readonly Image mHighlight;
        private readonly IInventoryUiManager mUiManager;

        public CharacterStatusUiController(ICharacterStatusViewModel viewModel, ICharacterStatusPanel panel, IInventoryUiManager uiManager, RectTransform parent)
        {
            mViewModel = viewModel;
            mPanel = panel;
            mPanel.SetParent(parent);
            mUiManager = uiManager;
            mHighlight = panel.GameObject.GetComponent<Image>();
            // Unity's bool conversion on Object treats a missing or destroyed Image as false.
            if (mHighlight)
            {
                mHighlight.color = ColorManager.Get(ColorManager.Scheme.Transparent);
            }
            
            SetIcon(viewModel.IconPath);
            SetName(viewModel.ItemName);
            // SetColor runs last and tints both the name text and the icon image with the same
            // color.
            SetColor(viewModel.Color);

            // Register event handlers
            mPanel.EventHandlers.OnPointerEnterEvent += ShowToolTip;
            mPanel.EventHandlers.OnPointerExitEvent += HideToolTip;

            // Make sure we're only showing status that set as visible in the ui
            mPanel.SetActive(viewModel.IsVisibleInUi);
        }

        private void ShowToolTip(PointerEventData eventData)
        {
            mUiManager.ClearAllStatSelections();
            if (mHighlight)
            {
                mHighlight.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
            }
            mUiManager.DisplayToolTip(this);
        }

        private void HideToolTip(PointerEventData eventData)
        {
            // Only the highlight is cleared here; the panel's own selection is not touched.
            DeSelect();
            mUiManager.DisplayToolTip(null);
        }


        private void SetColor(Color color)
        {
            mPanel.Name.Color = color;
            mPanel.Icon.color = color;
        }
        void SetName(string name)
        {
            // The view model's ItemName serves as a localization key, and the translated text is
            // what the panel shows.
            mPanel.Name.Text = LocalizationManager.Translate(name);
        }

        public bool IsSelected()
        {
            return mPanel.IsSelected();
        }

        public void DeSelect()
        {
            if (mHighlight)
            {
                mHighlight.color = ColorManager.Get(ColorManager.Scheme.Transparent);
            }
        }

        public INavigableViewModel ViewModel { get { return mViewModel; } }

        public void Select()
        {
            mUiManager.ClearAllStatSelections();
            if (mHighlight != null)
            {
                mHighlight.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
            }
            mPanel.Select();
        }


        private void SetIcon(string iconPath)
        {
            var loader = new LocalResourceLoader();
            // A null or empty path clears the sprite, so no load is attempted.
            if (!string.IsNullOrEmpty(iconPath))
            {
                mPanel.Icon.sprite = loader.LoadResource<Sprite>(iconPath);
            }
            else
            {
                mPanel.Icon.sprite = null;
            }
        }


        public void Dispose()
        {
            // Detaching first removes the panel from its parent immediately. The Destroy in the
            // shown panel Dispose methods only takes effect at the end of the frame.
            mPanel.SetParent(null);
            mPanel.Dispose();
        }
    }
}
