/*
 * Drives the menu bar panel. It labels the options and inventory buttons with translated text,
 * hides their glyph images and sends clicks to the UI scene. It also shows the campaign time of
 * day as a whole hour. All handlers are registered with BindingRepository before it is
 * initialised, and clicks are ignored while the selection is busy or the RebelMenu input map is
 * active.
 */
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System;
using UnityEngine;

namespace RENSAREN.Client.UIController
{
    public class MenuBarUiController : AnUIController
    {
        private readonly MenuBarPanelView mMenuBarPanelView;
        private readonly IInputManager mInputManager;
        private readonly AnInventoryUIScene mUIScene;
        private readonly ISelection mSelectionManager;
        private readonly IDisposable mGlyphBinding;

        public MenuBarUiController(MenuBarPanelView menuBarPanelView, IInputManager inputManager, ICampaignViewModel campaignViewModel, AnInventoryUIScene uiScene, ISelection selectionManager)
                : base(menuBarPanelView.gameObject)
        {
            mMenuBarPanelView = menuBarPanelView;
            mInputManager = inputManager;
            mUIScene = uiScene;
            mSelectionManager = selectionManager;

            mMenuBarPanelView.OptionsMenuButton.Text.Text = LocalizationManager.Translate("MenuBar.Menu");
            // The glyph images start hidden; the buttons show only their text.
            mMenuBarPanelView.OptionsMenuButton.GlyphImage.gameObject.SetActive(false);

            mMenuBarPanelView.InventoryMenuButton.Text.Text = LocalizationManager.Translate("MenuBar.Inventory");
            mMenuBarPanelView.InventoryMenuButton.GlyphImage.gameObject.SetActive(false);

            BindingRepository.Click(mMenuBarPanelView.OptionsMenuButton.Button, OnOptionsMenuButtonClick);
            BindingRepository.Click(mMenuBarPanelView.InventoryMenuButton.Button, OnInventoryMenuButtonClick);
            // UpdateTimeOfDay receives each TimeOfDay value from the campaign view model.
            BindingRepository.Bind(campaignViewModel.TimeOfDay, UpdateTimeOfDay);

            BindingRepository.Initialize();
        }

        private void OnOptionsMenuButtonClick()
        {
            // This guard keeps the options menu from toggling while an action is in progress or
            // the rebel menu owns input. The inventory handler uses the same guard.
            if (mSelectionManager.IsBusy.Value || mInputManager.IsInputMapActive(WorldMapInputMaps.RebelMenu))
                return;
            mUIScene.ToggleOptionsMenu();
        }

        private void OnInventoryMenuButtonClick()
        {
            if (mSelectionManager.IsBusy.Value || mInputManager.IsInputMapActive(WorldMapInputMaps.RebelMenu))
                return;
            mUIScene.OpenInventory(false);
        }

        private void UpdateTimeOfDay(int currentTimeOfDay)
        {
            // Only whole hours are shown, with no padding: 7 becomes "7:00" and 14 becomes
            // "14:00".
            mMenuBarPanelView.Time.Text = string.Format("{0}:00", currentTimeOfDay);
        }

        private void UpdateOptionsMenuGlyph(GlyphInfo glyphInfo)
        {
            if (glyphInfo == null || glyphInfo.Sprite == null)
            {
                mMenuBarPanelView.OptionsMenuButton.GlyphImage.gameObject.SetActive(false);
                return;
            }
            mMenuBarPanelView.OptionsMenuButton.GlyphImage.sprite = glyphInfo.Sprite;
            mMenuBarPanelView.OptionsMenuButton.GlyphImage.gameObject.SetActive(true);
        }

        private void UpdateInventoryGlyph(GlyphInfo glyphInfo)
        {
            if (glyphInfo == null || glyphInfo.Sprite == null)
            {
                mMenuBarPanelView.InventoryMenuButton.GlyphImage.gameObject.SetActive(false);
                return;
            }
            mMenuBarPanelView.InventoryMenuButton.GlyphImage.sprite = glyphInfo.Sprite;
            mMenuBarPanelView.InventoryMenuButton.GlyphImage.gameObject.SetActive(true);
        }

        public override void Dispose()
        {
            base.Dispose();

            mGlyphBinding?.Dispose();
        }
    }
}
