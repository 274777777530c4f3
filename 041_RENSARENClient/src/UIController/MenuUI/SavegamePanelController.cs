/*
 * Runs a savegame list panel: each SavegameBrief the view model publishes becomes a new entry view
 * under the content group. Briefs with a save path are recorded against their entry object, so the
 * delete input can find the brief behind the current selection. Showing the panel starts list
 * population and a load animation. Once the view model flags that all entries are added, the
 * animation is hidden and the scroll view takes focus, or the panel exits if the list is empty.
 * The input device switches between an on-screen back button with per-entry delete buttons and a
 * glyph bar, and deletions in this class go through a confirmation dialog.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Misc;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class SavegamePanelController : AnUIController
    {
        private readonly IUnityUIManager                mUIManager;
        private readonly IInputManager                  mInputManager;
        private readonly SavegamePanelView              mPanelView;
        private readonly ISavegamePanelViewModel        mViewModel;
        /// <summary>
        /// Keys are entry root objects and values are their briefs. Only entries with a non-empty
        /// SavegamePath are added, so the new-savegame slot can never be deleted by input. Entries
        /// leave the map in OnSavegameRemoved, and Dispose clears the whole map.
        /// </summary>
        private readonly Dictionary<GameObject, SavegameBrief> mSavegameBriefs = new Dictionary<GameObject, SavegameBrief>();
        private          IDisposable                    mInputDelegates;
        private          MenuGlyphBarUiController       mMenuGlyphBarUiController;
        /// <summary>
        /// The open delete confirmation, kept so Show(false) can dispose it; the dialog's last
        /// callback resets it to null.
        /// </summary>
        private          ConfirmOrCancelDialogController mConfirmDialog;
        
        public Action<SavegameBrief> SelectAction { get; set; }
        public Action BackAction { get; set; }
        
        public SavegamePanelController(
            IUnityUIManager uiManager,
            IInputManager inputManager,
            SavegamePanelView panelView,
            ISavegamePanelViewModel viewModel,
            string titleLoca,
            Action<SavegameBrief> selectAction,
            Action backAction
        ) : base(panelView.gameObject)
        {
            mUIManager = uiManager;
            mInputManager = inputManager;
            mPanelView = panelView;
            mViewModel = viewModel;
            SelectAction = selectAction;
            BackAction = backAction;

            BindingRepository.Click(mPanelView.BackButton.JANButton, OnBackAction);

            BindingRepository.BindHierarchical<SavegameBrief, SavegameEntryPanelView>(viewModel.Savegames, OnSavegameAdded, OnSavegameRemoved);
            // AllSaveGamesAdded marks the end of population; SaveGamesAdded acts only when it
            // turns true.
            BindingRepository.Bind<bool>(mViewModel.AllSaveGamesAdded, SaveGamesAdded);
            
            var glyphBindings = new List<GlyphBinding>
            {
                new GlyphBinding(RewiredConsts.Action.Default_UISubmit, "Misc.Select"),
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_DeleteSavegame, "MainMenu.DeleteSavegame"),
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, "Settings.Cancel")
            };
            
            mMenuGlyphBarUiController = new MenuGlyphBarUiController(mPanelView.GlyphsAnchor, mInputManager, glyphBindings);

            mPanelView.Title.Text = LocalizationManager.Translate(titleLoca);
            mPanelView.BackText.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.BackButton");
            BindingRepository.Initialize();
        }

        /// <summary>
        /// Gamepad mode hides the back button and every mapped entry's delete button, since
        /// deletion then goes through the delete input on the selected entry. Mouse and keyboard
        /// restore both and clear the UI selection.
        /// </summary>
        private void ControllerChanged(InputType type)
        {
            switch (type)
            {
                case InputType.Joystick:
                    mPanelView.BackButton.gameObject.SetActive(false);
                    mMenuGlyphBarUiController.Show(true);
                    SetSelectedUIElement();
                    foreach (var briefPair in mSavegameBriefs)
                    {
                        // Wraps the existing entry object rather than creating a new one, to reach
                        // its delete button.
                        var savegame = new SavegameEntryPanelView(briefPair.Key);
                        savegame.DeleteButton.gameObject.SetActive(false);
                    }
                    break;
                case InputType.Mouse:
                case InputType.Keyboard:
                    SetMouseAndKeyboardSettings();
                    UnityEventSystem.Instance.SetSelectedUIElement(null);
                    break;
            }
        }

        private void SetSelectedUIElement()
        {
            var currentSelectedGO = UnityEventSystem.Instance.CurrentSelectedUIElement;
            // Focus that is already inside the content group is kept. Only a missing or outside
            // selection is moved, and only when the list has at least one entry.
            if (currentSelectedGO == null || !currentSelectedGO.transform.IsChildOf(mPanelView.ContentGroup))
            {
                if (mPanelView.ContentGroup.gameObject.transform.childCount > 0)
                {
                    // The scroll view is re-initialised before it receives focus, both here and in
                    // SaveGamesAdded.
                    UpdateScrollView();
                    UnityEventSystem.Instance.SetSelectedUIElement(mPanelView.ScrollView.gameObject);
                }
            }
        }

        private void SetMouseAndKeyboardSettings()
        {
            mPanelView.BackButton.gameObject.SetActive(true);
            mMenuGlyphBarUiController.Show(false);
            foreach (var briefPair in mSavegameBriefs)
            {
                var savegame = new SavegameEntryPanelView(briefPair.Key);
                savegame.DeleteButton.gameObject.SetActive(true);
            }
        }
        
        private void SaveGamesAdded(bool value)
        {
            if (!value) return;
            
            mPanelView.LoadAnimation.gameObject.SetActive(false);
            // The new-savegame slot counts as a child too, so the panel exits only when population
            // produced no entry at all.
            if (mPanelView.ContentGroup.transform.childCount > 0)
            {
                UpdateScrollView();
                if (IsShown)
                {
                    // Focus is moved only while the panel is shown.
                    UnityEventSystem.Instance.SetSelectedUIElement(mPanelView.ScrollView.gameObject);       
                }
            }
            else
            {
                mPanelView.SubSelectorAccess.Exit(null);
            }
        }
        
        public override void Dispose()
        {
            base.Dispose();
            mInputDelegates?.Dispose();
            mSavegameBriefs?.Clear();

            mInputManager.ActiveControllerChanged -= ControllerChanged;

            mMenuGlyphBarUiController.Dispose();
        }

        public override void Show(bool active)
        {
            base.Show(active);

            if (active)
            {
                // Subscribed on every show and removed on hide. The initial layout below comes
                // from the last used device, not from this event.
                mInputManager.ActiveControllerChanged += ControllerChanged;
                mPanelView.LoadAnimation.gameObject.SetActive(true);
                // Population restarts on every show, with the load animation visible until
                // SaveGamesAdded sees the completion flag.
                mViewModel.PopulateSavegameList();
                
                // The null check registers the close and delete inputs at most once per shown
                // period.
                if (mInputDelegates == null)
                {
                    mInputDelegates = mInputManager.Register(
                        new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, data =>
                        {
                            OnBackAction();
                        }),
                        new InputActionDelegate(RewiredConsts.Action.OptionsMenu_DeleteSavegame, data =>
                        {
                            OnDeleteSelectedSaveGame();
                        })
                    );
                }

                mPanelView.BackButton.gameObject.SetActive(mInputManager.LastControllerWasMouseOrKeyboard());
                mMenuGlyphBarUiController.Show(mInputManager.LastControllerWasJoystick());
            }
            else
            {
                // Hiding closes a pending delete confirmation along with the panel.
                mConfirmDialog?.Dispose();
                mConfirmDialog = null;
                
                mInputManager.ActiveControllerChanged -= ControllerChanged;
                mInputDelegates?.Dispose();
                mInputDelegates = null;
                mViewModel.UpdateIsEnable();
            }
        }

        private void OnSavegameRemoved(SavegameBrief brief, SavegameEntryPanelView view)
        {
            // Removes the map entry before destroying the object, so the dictionary holds no
            // destroyed keys. A view without a game object is ignored.
            if (view?.gameObject != null)
            {
                mSavegameBriefs?.Remove(view.gameObject);
                Object.DestroyImmediate(view.gameObject);
            }
        }

        private void OnBackAction()
        {
            mPanelView.SubSelectorAccess.Exit(null);
            BackAction.Invoke();
        }

        private void OnDeleteSelectedSaveGame()
        {
            // Only a selected entry that is in the map can be deleted. With nothing selected, or
            // with the scroll view or the new-savegame slot selected, nothing happens.
            var currentSelectedGO = UnityEventSystem.Instance.CurrentSelectedUIElement;
            if (currentSelectedGO == null)
                return;

            if (mSavegameBriefs.ContainsKey(currentSelectedGO))
            {
                var savegameBrief = mSavegameBriefs[currentSelectedGO];
                DeleteSavegame(savegameBrief);   
            }
        }

        private void DeleteSavegame(SavegameBrief brief)
        {
            // The confirm callback deletes through the view model, cancel has no action, and the
            // last callback resets mConfirmDialog to null.
            mConfirmDialog = new ConfirmOrCancelDialogController(mUIManager, mInputManager,
                                                                 "ConfirmOrCancelDialog.Description.DeleteSavegame",
                                                                 () => mViewModel.DeleteSavegame(brief), null, PrivivioUILayerId.Overlay,
                                                                 () => mConfirmDialog = null);   
        }

        private SavegameEntryPanelView OnSavegameAdded(SavegameBrief brief, BindingRepository bindings)
        {
            var view = new SavegameEntryPanelView();

            // Parented with worldPositionStays false, so the entry keeps its local layout values
            // under the content group.
            view.gameObject.transform.SetParent(mPanelView.ContentGroup, false);
            // The mercenary row is a template: it stays hidden, and each mercenary gets an
            // activated clone of it.
            view.Merc.gameObject.SetActive(false);
            // An empty SavegamePath marks the new-savegame slot: no delete button, no save
            // details, only its custom name as label. It is left out of mSavegameBriefs.
            if (string.IsNullOrEmpty(brief.SavegamePath))
            {
                view.DeleteButton.gameObject.SetActive(false);
                view.SavegameContent.gameObject.SetActive(false);
                view.NewSavegameLabel.Text = brief.CustomDisplayName;
            } 
            else
            {
                // The delete button starts visible only for mouse or keyboard; ControllerChanged
                // updates it when the device changes.
                view.DeleteButton.gameObject.SetActive(mInputManager.LastControllerWasMouseOrKeyboard());
                mSavegameBriefs.Add(view.gameObject, brief);
                view.NewSavegameLabel.gameObject.SetActive(false);
            }
            
            // Corrupt data is checked for every brief, the new-savegame slot included; the detail
            // fields are blanked and partners hidden.
            if(brief.IsCorruptData)
            {
                view.SavegameLabel.Text = LocalizationManager.Translate("MainMenu.LoadGamePanel.CorruptedData");
                view.Playtime.Text      = "";
                view.Progress.Text      = "";
                view.Timestamp.Text     = "";
                view.Difficulty.Text    = "";
                view.CoopPartners.gameObject.SetActive(false);

            }
            else
            {
                // Hours are the whole total hours of the TimeSpan, so play time of a day or more
                // shows in full; 26h 5m shows as "26h 5m".
                view.Playtime.Text      = $"{(int)brief.PlayTime.TotalHours}h {brief.PlayTime.Minutes}m";
                view.Progress.Text      = LocalizationManager.Translate(brief.CurrentProgress);
                view.Difficulty.Text    = LocalizationManager.Translate(brief.Difficulty);

                var strBuilder = new StringBuilder();
                // With a custom name, the name is appended right after the campaign label and
                // followed by a line break. Otherwise an autosave gets a space and its autosave
                // label with the id, and a plain save shows the campaign label alone.
                strBuilder.Append(LocalizationManager.Translate("MainMenu.LoadGamePanel.CampaignLabel", brief.CampaignId));

                if (!string.IsNullOrEmpty(brief.CustomDisplayName))
                {
                    strBuilder.AppendLine(brief.CustomDisplayName);
                }
                else if (brief.AutoSaveId.HasValue)
                {
                    strBuilder.Append(" ");
                    strBuilder.Append(LocalizationManager.Translate("MainMenu.LoadGamePanel.Autosave", brief.AutoSaveId.Value));
                }

                view.SavegameLabel.Text = strBuilder.ToString();

                // Shown in local time, formatted by DateTime's default ToString for the current
                // culture.
                view.Timestamp.Text     = brief.SaveTime.ToLocalTime().ToString();
                
                foreach (var mercenary in brief.Mercenaries)
                {
                    var merc = new SavegameEntryPanelView.MercView(view.Merc.CloneAndActivate());
                    // The portrait sprite is loaded from Resources by the path stored in the
                    // brief.
                    merc.Portrait.sprite = Resources.Load<Sprite>(mercenary.Portrait);
                }

                // The partner row is also a template: it stays hidden, and each partner gets an
                // activated clone showing the last known display name.
                view.CoopPartners.gameObject.SetActive(false);
                foreach (SavegamePartner partner in brief.Partners)
                {
                    var partnerView = new SavegameEntryPanelView.CoopPartnersView(view.CoopPartners.CloneAndActivate());
                    partnerView.Name.Text = partner.LastKnownDisplayName;
                }
            }

            // Both clicks are bound for every entry, including the new-savegame slot whose delete
            // button is hidden.
            bindings.Click(view.JANButton, () => SelectSavegame(brief));
            bindings.Click(view.DeleteButton, () => DeleteSavegame(brief));
            

            return view;
        }

        private void SelectSavegame(SavegameBrief brief)
        {
            // A corrupt entry cannot be loaded; selecting it offers deletion instead and skips
            // SelectAction.
            if (brief.IsCorruptData)
            {
                var dialogController = new ConfirmOrCancelDialogController(mUIManager,
                                                                           mInputManager,
                                                                           "ConfirmOrCancelDialog.Description.DeleteCorruptedSavegame",
                                                                           () =>
                                                                           {
                                                                               mViewModel.DeleteSavegame(brief);
                                                                           },
                                                                           null,
                                                                           PrivivioUILayerId.Overlay,
                                                                           null);

                return;
            }

            SelectAction.Invoke(brief);
        }

        private void UpdateScrollView()
        {
            mPanelView.ScrollViewAccess.Init();
        }
    }
}
