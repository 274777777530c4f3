/*
 * Drives the button that leaves the world-map rebel menu. The constructor builds the button from a
 * view model of localization keys and an icon path. Setup then wires the click to the state
 * controller's return to default, hover to the tooltip, and input-device changes to the visibility
 * refresh. Show and Dispose keep the button, its tooltip and the input subscription in step with
 * the controller's active state. Setup has to run before the button reacts to anything.
 */
using System;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class EndWorldMapRebelsButtonUIController : AnUIController
    {
        private readonly IWorldMapStateController mController;
        private readonly IInputManager mInputManager;
        private readonly ISelection mSelection;
        private readonly TooltipUiController mTooltipUiController;
        private readonly UIElementViewModel mViewModel;
        private readonly ButtonControl mButton;

        public EndWorldMapRebelsButtonUIController(IWorldMapStateController controller, RectTransform parent,
            IInputManager inputManager, ISelection selection, TooltipUiController worldMapTooltipUIController) : base(null)
        {
            // The first key is the view model's ItemName, which DisplayToolTip translates when the
            // tooltip opens.
            mViewModel = new UIElementViewModel("RebelMenu.LeaveRebelMenu.Name", "RebelMenu.LeaveRebelMenu.Description",
                "UI/Textures/Menu/Menu_Finish_01");
            mController = controller;
            mInputManager = inputManager;
            mSelection = selection;
            mTooltipUiController = worldMapTooltipUIController;
            // The button is created under the given parent, not under a game object of this
            // controller, since base receives null.
            mButton = new ButtonControl(mViewModel, parent);
        }

        /// <summary>
        /// Runs on every input-device change but does nothing while the controller is inactive.
        /// Otherwise it shows the button whatever the type is.
        /// </summary>
        private void OnActiveControllerChanged(InputType type)
        {
            if (!IsControllerActive)
            {
                return;
            }

            // The button is shown for mouse, keyboard and controller.
            mButton.SetVisible(true);
        }

        public override void Setup()
        {
            base.Setup();
            // A click returns the world map to its default state, the same call TriggerEndButton
            // makes.
            mButton.OnClick += mController.GoBackToDefault;
            mButton.OnMouseEnter += () => { DisplayToolTip(true); };
            mButton.OnMouseExit += () => { DisplayToolTip(false); };
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnSkillChanged;
            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
        }

        /// <summary>
        /// The text is only translated when opening. Closing just deactivates the tooltip object
        /// and leaves the last text in place.
        /// </summary>
        public void DisplayToolTip(Boolean show)
        {
            if (show)
            {
                mButton.View.Text.Text = LocalizationManager.Translate(mViewModel.ItemName);
            }

            mButton.View.ToolTip.gameObject.SetActive(show);
        }

        private void OnSkillChanged(object sender, EventArgs e)
        {
            var activeSkill = mSelection.ActiveEntity.ActiveSkill;
            var skillActive = activeSkill.Skill == null || activeSkill.IsDefaultSkillSelected;
        }

        /// <summary>
        /// Ends the rebel menu without a button click, through the same controller call.
        /// </summary>
        public void TriggerEndButton()
        {
            mController.GoBackToDefault();
        }

        /// <inheritdoc />
        public override void Show(Boolean active)
        {
            base.Show(active);
            mButton.SetVisible(active);
            if (active)
            {
                // Replays the last known input device so the visibility rule runs again on
                // activation as well as on device changes.
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            }

            if (!active)
            {
                // Closes the tooltip when the button hides, so it is not left open if no
                // mouse-exit event arrives.
                DisplayToolTip(false);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Removes the handler added in Setup before the button is disposed.
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            mButton.Dispose();
        }
    }
}
