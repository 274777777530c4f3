/*
 * Drives the multiplayer lobby's player management panel. For each player group and mercenary
 * assignment in the view model, it clones a hidden template row and wraps the clone in a child
 * controller. It then collects that child's buttons into one list used for gamepad focus. While
 * the panel is shown, the close input and the start button both run the back action, and the
 * active input device decides whether the on-screen button group or the glyph bar is visible.
 * Hiding the panel applies the view model and drops the input registrations; Dispose also tears
 * down the glyph bar.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using Codify;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;
using static RENSAREN.Client.UserInterface.MainMenuUIView.MultiplayerLobbyPanelView.PlayerManagementPanelView;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class PlayerManagementPanelController : AnUIController
    {
        private readonly RENSAREN.Client.UserInterface.PlayerManagementPanelView mView;
        private readonly IPlayerManagementPanelViewModel                    mViewModel;
        private readonly IPlatform                                          mPlatform;
        private readonly IInputManager                                      mInputManager;
        private readonly Action                                             mBackAction;

        private readonly MenuGlyphBarUiController mMenuGlyphBarUiController;

        /// <summary>
        /// Holds the close-action registration only while the panel is shown; Show(false) disposes
        /// it and resets it to null, so it is null whenever the panel is hidden.
        /// </summary>
        private          IDisposable   mInputActionDelegates;
        /// <summary>
        /// Focus candidates, in the order the child controllers added them. OnPlayerRemoved and
        /// OnMercRemoved take a child's buttons out before that child is disposed, so
        /// UpdateSelectedButton only looks at rows that still exist.
        /// </summary>
        private readonly List<GameObject>   mButtons;
        
        public PlayerManagementPanelController(
            RENSAREN.Client.UserInterface.PlayerManagementPanelView view,
            IPlayerManagementPanelViewModel viewModel,
            IPlatform platform,
            IInputManager inputManager,
            Action backAction
        ) : base(view.gameObject)
        {
            mView = view;
            mViewModel = viewModel;
            mPlatform = platform;
            mInputManager = inputManager;
            mBackAction = backAction;

            mButtons = new List<GameObject>();
            
            // These two rows are templates: they stay hidden, and only their clones, made in
            // OnPlayerAdded and OnMercAdded, are shown.
            mView.MultiplayerLobbyPanel.PlayerManagementPanel.PlayerGroup.gameObject.SetActive(false);
            mView.MultiplayerLobbyPanel.PlayerManagementPanel.MercAssignmentGroupEntry.gameObject.SetActive(false);

            mView.MultiplayerLobbyPanel.Title.Text = LocalizationManager.Translate("OptionsOverlayPanel.MultiplayerButton.Caption");
            // The start button is relabelled with the back caption, and its click runs the back
            // action, the same as the close input registered in Show.
            mView.MultiplayerLobbyPanel.StartGameButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.BackButton");
            

            BindingRepository.BindHierarchical<IPlayerGroupViewModel, PlayerGroupController>(
                mViewModel.PlayerGroups,
                OnPlayerAdded,
                OnPlayerRemoved
            );

            BindingRepository.BindHierarchical<IMercAssignmentGroupViewModel, MercAssignmentGroupController>(
                mViewModel.MercAssignments,
                OnMercAdded,
                OnMercRemoved
            );

            BindingRepository.Click(mView.MultiplayerLobbyPanel.StartGameButton.JANButton, () =>
            {
                mBackAction?.Invoke();
            });

            mView.MultiplayerLobbyPanel.LeaveGameButton.gameObject.SetActive(false);

            // Labels shown in the glyph bar for the gamepad layout; of the two actions, only the
            // close action gets an input handler in this class, registered in Show.
            var glyphBindings = new List<GlyphBinding>
            {
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_ApplySettings, "Settings.Apply"),
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, "Settings.Cancel")
            };
            
            mMenuGlyphBarUiController = new MenuGlyphBarUiController(mView.MultiplayerLobbyPanel.GlyphsAnchor, mInputManager, glyphBindings);
            
            BindingRepository.Initialize();
        }

        public override void Dispose()
        {
            base.Dispose();
            mInputActionDelegates?.Dispose();
            mMenuGlyphBarUiController.Dispose();
            // Show(false) already unsubscribes; doing it again here covers disposal while the
            // panel is still shown.
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
        }

        /// <summary>
        /// The mouse and keyboard layouts keep the on-screen buttons and hide the glyph bar; only
        /// the gamepad layout swaps them. Any other input type changes nothing.
        /// </summary>
        private void OnActiveControllerChanged(InputType inputType)
        {
            switch (inputType)
            {
                case InputType.Mouse:
                case InputType.Keyboard:
                    mView.MultiplayerLobbyPanel.MainButtonGroup.gameObject.SetActive(true);
                    mView.MultiplayerLobbyPanel.GlyphsAnchor.gameObject.SetActive(false);
                    break;
                case InputType.Joystick:
                    mView.MultiplayerLobbyPanel.MainButtonGroup.gameObject.SetActive(false);
                    mView.MultiplayerLobbyPanel.GlyphsAnchor.gameObject.SetActive(true);
                    // A gamepad needs a focused element. Without force, a selection that is still
                    // active in the hierarchy is kept.
                    UpdateSelectedButton();
                    break;
            }
        }

        public override void Show(bool active)
        {
            base.Show(active);

            if (active)
            {
                // The close action is registered afresh on each show and released on hide, so it
                // only fires while the panel is visible.
                mInputActionDelegates = mInputManager.Register(
                    new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, _ =>
                    {
                        mBackAction?.Invoke();
                    })
                );

                // Applies the layout for the current device once before subscribing, because the
                // event only reports later changes.
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());

                mInputManager.ActiveControllerChanged += OnActiveControllerChanged;

                // Forced, so focus moves to the first active row button on every show, even if
                // another element is already selected.
                UpdateSelectedButton(true);
            }
            else
            {
                // Hiding commits the panel's edits through the view model before input is
                // released.
                mViewModel.Apply();
                
                mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;

                mInputActionDelegates?.Dispose();
                mInputActionDelegates = null;
            }
        }

        private PlayerGroupController OnPlayerAdded(IPlayerGroupViewModel viewModel, BindingRepository bindingRepository)
        {
            // Each new player group gets its own activated clone of the hidden template row, and
            // its buttons join the focus list.
            var view = new PlayerGroupView(mView.MultiplayerLobbyPanel.PlayerManagementPanel.PlayerGroup.CloneAndActivate());
            var controller = new PlayerGroupController(view, viewModel, mViewModel, mPlatform);
            mButtons.AddRange(controller.Buttons);
            return controller;
        }

        private void OnPlayerRemoved(IPlayerGroupViewModel viewModel, PlayerGroupController controller)
        {
            controller.Buttons.ForEach(button => mButtons.Remove(button));
            controller.Dispose();
        }
        
        private MercAssignmentGroupController OnMercAdded(IMercAssignmentGroupViewModel viewModel, BindingRepository bindingRepository)
        {
            var view = new MercAssignmentGroupEntryView(mView.MultiplayerLobbyPanel.PlayerManagementPanel.MercAssignmentGroupEntry.CloneAndActivate());
            var controller = new MercAssignmentGroupController(view, viewModel, mViewModel);
            mButtons.AddRange(controller.Buttons);
            return controller;
        }

        private void OnMercRemoved(IMercAssignmentGroupViewModel viewModel, MercAssignmentGroupController controller)
        {
            controller.Buttons.ForEach(button => mButtons.Remove(button));
            controller.Dispose();
        }

        /// <summary>
        /// Does nothing unless the panel is shown. When not forced, it keeps a selection that is
        /// still active in the hierarchy. Otherwise it picks the first button in mButtons that is
        /// active in the hierarchy: for rows [A hidden, B, C] it selects B. If no button is active,
        /// the selection is left as it was.
        /// </summary>
        private void UpdateSelectedButton(bool force = false)
        {
            if (!IsShown)
                return;

            var currentSelectedGO = UnityEventSystem.Instance.CurrentSelectedUIElement;

            if (!force && currentSelectedGO != null && currentSelectedGO.activeInHierarchy)
                return;
            
            foreach (var button in mButtons)
            {
                if (button.activeInHierarchy)
                {
                    UnityEventSystem.Instance.SetSelectedUIElement(button);
                    break;
                }
            }
        }
    }
}
