/*
 * Drives one merc entry in a multiplayer lobby. It binds the view model's assigned player,
 * portrait and name to the view, makes the entry button interactable only while the lobby is
 * editable, and toggles the player assignment on click. The owner reads the button through
 * Buttons.
 */
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using UnityEngine;
using UnityEngine.UI;
using static RENSAREN.Client.UserInterface.MainMenuUIView.MultiplayerLobbyPanelView.PlayerManagementPanelView;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class MercAssignmentGroupController : AnUIController
    {
        private readonly MercAssignmentGroupEntryView mView;
        private readonly IMercAssignmentGroupViewModel mViewModel;

        /// <summary>
        /// Holds only this entry's single button object.
        /// </summary>
        private List<GameObject> mButtons;
        public List<GameObject> Buttons
        {
            get { return mButtons; }
        }

        public MercAssignmentGroupController(MercAssignmentGroupEntryView view, IMercAssignmentGroupViewModel viewModel, IMultiplayerLobbyViewModel lobbyViewModel) : base(view.gameObject)
        {
            mView = view;
            mViewModel = viewModel;

            mButtons = new List<GameObject>();

			// A positive id is one-based: id 2 uses index 1 of the lobby's id-text and color
			// tables. Zero or less means unassigned, which clears the label and uses the scheme
			// highlight color. The UserColor id is left as it was in that case.
			BindingRepository.Bind(mViewModel.PlayerId, (int playerIdx) =>
			{
				if (playerIdx > 0)
				{
                    int idx = playerIdx - 1;
                    mView.UserId.Text = LocalizationManager.Translate(MultiplayerLobbyPanelController.UserIdLocalizationIDs[idx]);
                    mView.UserColor.ColorId = MultiplayerLobbyPanelController.UserColors[idx];
                    mView.Highlight.color = ColorManager.Get(MultiplayerLobbyPanelController.UserColors[idx]);
				}
				else
				{
					mView.UserId.Text = "";
                    mView.Highlight.color = ColorManager.Get(ColorManager.Scheme.HighlightColor);
				}
            });

            BindingRepository.Bind(mViewModel.MercPortrait, (string portrait) =>
            {
                // The portrait string is a Resources path loaded as a sprite; null hides the image
                // instead.
                if (portrait != null)
                {
                    mView.Portrait.sprite = Resources.Load<Sprite>(portrait);
                    mView.Portrait.enabled = true;
                }
                else
                {
                    mView.Portrait.enabled = false;
                }
            });

            BindingRepository.Bind(mViewModel.Name, (string name) =>
            {
                mView.MercName_01.Text = LocalizationManager.Translate(name);
            });

            // The button's interactable state follows the lobby's IsEditable value.
            BindingRepository.Bind<bool>(lobbyViewModel.IsEditable, mView.JANButton.Interactable());

            BindingRepository.Click(mView.JANButton, () =>
            {
                mViewModel.TogglePlayer();
            });

            mButtons.Add(mView.JANButton.gameObject);

			BindingRepository.Initialize();
		}

        public override void Dispose()
        {
            base.Dispose();
        }
	}
}
