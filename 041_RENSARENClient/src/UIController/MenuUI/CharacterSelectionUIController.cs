/*
 * Runs the character selection menu. The view model's available-agent collection is bound to one
 * CharacterSelectionAgentUIController per agent, and the view model's CanConfirm value drives
 * whether the start-campaign button can be pressed. The back and start buttons both stop the
 * character info box's voice-over before control passes to the caller's callbacks. While the
 * screen is shown, the controller listens for input-device changes so keyboard users get focus on
 * an agent and joystick users start with no selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using UnityEngine;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;

namespace RENSAREN.Client.UIController.MenuUI
{
	public class CharacterSelectionUIController : AnUIController
    {
		/// <summary>
		/// Filled by the collection binding as agents are added, pairing each agent view model with
		/// its controller; focus lookups search this list in collection order.
		/// </summary>
		private readonly List<KeyValuePair<ICharacterSelectionAgentViewModel, CharacterSelectionAgentUIController>> mAvailableMercenaries;
		private readonly ICharacterSelectionViewModel mCharacterSelectionViewModel;
		private readonly IInputManager mInputManager;
		private readonly Client.UserInterface.CharacterSelectionView mView;
		private readonly CharacterInfoUIController mCharacterInfoUIController;

		public Action<int, int[], bool> ConfirmAction { get; set; }
		public Action BackAction { get; set; }

		public CharacterSelectionUIController(Client.UserInterface.CharacterSelectionView view, ICharacterSelectionViewModel characterSelectionViewModel,
			IInputManager inputManager, Action gotoDifficultySelection) : base(view.gameObject)
		{
			mView = view;
			mCharacterSelectionViewModel = characterSelectionViewModel;
			mInputManager = inputManager;

            view.StartCampaingText.Text = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("MainMenu.SelectDifficulty");
            view.Title.Text = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("MainMenu.SelectCharacters");
            view.BackText.Text = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("MainMenu.MultiplayerPanel.BackButton");
            // The panel is only a template: each agent gets an activated clone of it.
            view.CharacterPanel.gameObject.SetActive(false);
			view.CharacterScreenPanel.OnToggleChanged += SelectedMercenariesChanged;

			view.StartCampaignButton.gameObject.SetActive(true);
			BindingRepository.Bind(characterSelectionViewModel.CanConfirm, mView.StartCampaignButton.Interactable());
			// Both click handlers read mCharacterInfoUIController when clicked, which is after the
			// constructor has assigned it further down.
			BindingRepository.Click(view.StartCampaignButton, () => 
			{ 
				if (gotoDifficultySelection != null) gotoDifficultySelection();
				mCharacterInfoUIController.StopVoiceOver();
			});

			BindingRepository.Click(view.BackButton, () =>
			{
				mCharacterInfoUIController.StopVoiceOver();
				if (BackAction != null) BackAction();
			});

			var availableMercenariesBinding = new HierarchicalCollectionBinding<ICharacterSelectionAgentViewModel, CharacterSelectionAgentUIController>(characterSelectionViewModel.AvailableAgents, OnAvailableMercenaryAdded, OnAvailableMercenaryRemoved);
			BindingRepository.Add(availableMercenariesBinding);
			// Aliases the binding's own pair list rather than copying it.
			mAvailableMercenaries = availableMercenariesBinding.CustomData;

			//Character info box
			CharacterDetailsView characterDetailsView = new CharacterDetailsView();
			characterDetailsView.gameObject.transform.SetParent(mView.CharacterDetailsAnchor.gameObject.transform, false);
			mCharacterInfoUIController = new CharacterInfoUIController(characterDetailsView, characterSelectionViewModel, false);
			// Called once every binding above has been registered.
			BindingRepository.Initialize();
		}

		private void GoBackFromDifficultySelection()
		{
			// FirstOrDefault on a KeyValuePair yields a default pair whose Key is null when no
			// agent is selected, hence the Key check below.
			KeyValuePair<ICharacterSelectionAgentViewModel, CharacterSelectionAgentUIController> selectedMercenaryControllerPair
				= mAvailableMercenaries.FirstOrDefault((KeyValuePair<ICharacterSelectionAgentViewModel, CharacterSelectionAgentUIController> m) => m.Key.IsSelected.Value);
			if (selectedMercenaryControllerPair.Key != null)
			{
                UnityEventSystem.Instance.SetSelectedUIElement(selectedMercenaryControllerPair.Value.GetToggle().gameObject);
			}
			else if (mAvailableMercenaries.Count > 0)
			{
                UnityEventSystem.Instance.SetSelectedUIElement(mAvailableMercenaries.First().Value.GetToggle().gameObject);
			}
		}
		
		private CharacterSelectionAgentUIController OnAvailableMercenaryAdded(ICharacterSelectionAgentViewModel agentViewModel, BindingRepository bindingRepository)
		{
			// The per-agent controller reports picks through OnSelectCharacter, which forwards
			// them to the view model.
			return new CharacterSelectionAgentUIController(mView.CharacterPanel.CloneAndActivate(), agentViewModel, OnSelectCharacter);
		}

		private void OnAvailableMercenaryRemoved(ICharacterSelectionAgentViewModel agentViewModel, CharacterSelectionAgentUIController characterController)
		{
			// The controller is disposed before its cloned panel is destroyed.
			characterController.Dispose();
			GameObject.Destroy(characterController.GameObject);
		}

		private void OnSelectCharacter(ICharacterSelectionAgentViewModel agentViewModel)
		{
			mCharacterSelectionViewModel.SetSelectedAgent(agentViewModel);
		}

		private void SelectedMercenariesChanged()
		{
		}

		public override void Dispose()
		{
			// Unsubscribing here covers disposal while the screen is still shown, since
			// Show(false) otherwise removes the handler.
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
			base.Dispose();
			mCharacterInfoUIController.Dispose();
		}

		public override void Show(bool active)
		{
			base.Show(active);

			if (active)
			{
				// Toggles left on from an earlier visit are cleared each time the screen opens.
				mView.CharacterScreenPanel.UntoggleAll();

				mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
				// Applies focus for the current device at once instead of waiting for the next
				// device change.
				OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
			}
			else
			{
				mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
			}
		}

		private void OnActiveControllerChanged(InputType type)
		{
			switch (type)
			{
				case InputType.Keyboard:
					// Focus moves only when nothing is selected or the selection is hidden. It
					// then goes to the first agent whose CanSelect is true, if there is one.
					if (UnityEventSystem.Instance.CurrentSelectedUIElement == null || !UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy)
					{
						// Agents whose CanSelect is false are skipped, and if none qualify, focus
						// stays as it was.
						KeyValuePair<ICharacterSelectionAgentViewModel, CharacterSelectionAgentUIController> firstActiveAgent = mAvailableMercenaries.FirstOrDefault(kvp => kvp.Key.CanSelect.Value);
						if (firstActiveAgent.Key != null)
						{
							UnityEventSystem.Instance.SetSelectedUIElement(firstActiveAgent.Value.GetToggle().gameObject);
						}
					}
					break;
				case InputType.Joystick:
                    // Joystick input starts with nothing selected.
                    UnityEventSystem.Instance.SetSelectedUIElement(null);
					break;
			}
		}
	}
}
