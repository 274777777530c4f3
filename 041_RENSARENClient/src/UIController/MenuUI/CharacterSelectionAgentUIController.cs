/*
 * Drives one agent panel in the character selection list. It fills the name, description and
 * portrait from the agent view model and reports the agent through the onSelectCharacter callback.
 * It also binds the panel's toggle to the view model's selection state and availability.
 */
using System;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;

namespace RENSAREN.Client.UIController.MenuUI
{
	public class CharacterSelectionAgentUIController : AnUIController
	{
		private readonly ICharacterSelectionAgentViewModel mViewModel;
		private readonly CharacterSelectionView.CharacterPanelView mCharacterPanelView;

		public CharacterSelectionAgentUIController(GameObject gameObject, ICharacterSelectionAgentViewModel viewModel, Action<ICharacterSelectionAgentViewModel> onSelectCharacter)
			: base(gameObject)
		{
			mViewModel = viewModel;
			mCharacterPanelView = new CharacterSelectionView.CharacterPanelView(gameObject);
			var localResourceLoader = new LocalResourceLoader();
			mCharacterPanelView.Name.Text = LocalizationManager.Translate(mViewModel.LongName);
			mCharacterPanelView.InfoText.Text = LocalizationManager.Translate(mViewModel.Description);
			mCharacterPanelView.Image.sprite = localResourceLoader.LoadResource<Sprite>(mViewModel.PortraitPath);
			// Both pointer hover and selection focus moving onto the panel report this agent, so
			// mouse and controller navigation behave alike.
			mCharacterPanelView.UIEventHandlers.OnPointerEnterEvent += delegate
			{
				onSelectCharacter(mViewModel);
			};
			mCharacterPanelView.UIEventHandlers.OnSelectEvent += delegate
			{
				onSelectCharacter(mViewModel);
			};
			// IsSelected is bound to the toggle and CanSelect to its interactable state;
			// Initialize runs only after both binds are registered.
			BindingRepository.BindToggle(mViewModel.IsSelected, mCharacterPanelView.Toggle);
			BindingRepository.Bind(mViewModel.CanSelect, mCharacterPanelView.Toggle.Interactable());
			BindingRepository.Initialize();
		}

		/// <summary>
		/// Hands the panel's toggle to the caller.
		/// </summary>
		public Toggle GetToggle()
		{
			return mCharacterPanelView.Toggle;
		}
	}
}
