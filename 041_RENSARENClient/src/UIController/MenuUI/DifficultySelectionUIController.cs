/*
 * Shows a difficulty picker with a skip-tutorial option before a campaign starts. The constructor
 * binds the back and start buttons and the four toggles through BindingRepository, fills every
 * label with localized text, and calls Initialize only after all bindings exist. The toggles only
 * record state. Start passes the recorded difficulty and flag to the character-selection view
 * model and then hides the panel. Show(true) registers a close-menu input that runs Back and
 * follows controller changes to manage UI focus; Show(false) and Dispose remove both again.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.UIController.MenuUI
{
	public class DifficultySelectionUIController : AnUIController
	{
		private readonly DifficultySelectionView mView;
		private readonly ICampaignStartCharacterSelectionViewModel mCharacterSelectionViewModel;
		private readonly IInputManager mInputManager;
		private IDisposable mInputDelegates;
		private readonly Action mBackAction;
		private readonly Action<int, int[], bool> mConfirmAction;
		/// <summary>
		/// Defaults to Normal, so pressing Start without touching any toggle confirms Normal.
		/// </summary>
		private int mSelectedDifficulty = GameLogicIDs.DifficultySettingsKeys.Normal;
		/// <summary>
		/// Holds the last value the skip-tutorial toggle reported and keeps it across hide and
		/// show; it is false until the toggle reports.
		/// </summary>
		private bool mSkipTutorial;

		public DifficultySelectionUIController(DifficultySelectionView view, ICampaignStartCharacterSelectionViewModel characterSelectionViewModel, IInputManager inputManager, Action backAction, Action<int, int[], bool> confirmAction) : base(view.gameObject)
		{
			mView = view;
			mCharacterSelectionViewModel = characterSelectionViewModel;
			mInputManager = inputManager;
			mBackAction = backAction;
			mConfirmAction = confirmAction;

			BindingRepository.Click(view.BackButton.JANButton, Back);
			BindingRepository.Click(view.StartButton.JANButton, Start);
			// Each toggle reports both on and off. ToggleDifficulty drops the off events, so a
			// deselect never overwrites the choice. Switching from Easy to Hard can raise "Easy
			// off" and "Hard on" in either order, and the result is Hard either way.
			BindingRepository.Toggle(view.Easy.JANToggle, enabled => ToggleDifficulty(enabled, GameLogicIDs.DifficultySettingsKeys.Easy));
			BindingRepository.Toggle(view.Normal.JANToggle, enabled => ToggleDifficulty(enabled, GameLogicIDs.DifficultySettingsKeys.Normal));
			BindingRepository.Toggle(view.Hard.JANToggle, enabled => ToggleDifficulty(enabled, GameLogicIDs.DifficultySettingsKeys.Hard));
			BindingRepository.Toggle(view.SkipTutorial.JANToggle, b => mSkipTutorial = b);

			mView.Title.Text = LocalizationManager.Translate("Difficulty.Caption");
			mView.Easy.Name.Text = LocalizationManager.Translate("Difficulty.Easy");
			mView.Normal.Name.Text = LocalizationManager.Translate("Difficulty.Normal");
			mView.Hard.Name.Text = LocalizationManager.Translate("Difficulty.Hard");
			mView.SkipTutorial.Text.Text = LocalizationManager.Translate("MainMenu.SkipTutorial");
			mView.StartButton.Text.Text = LocalizationManager.Translate("MainMenu.CampaignMenu.StartCampaign");
			mView.BackButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerPanel.BackButton");

            BindingRepository.Initialize();
		}
        
		private void ToggleDifficulty(bool isEnabled, int difficulty)
		{
			if (isEnabled == false)
				return;

			mSelectedDifficulty = difficulty;
		}

		private void Start()
		{
			Confirm(mSelectedDifficulty);
		}

		private void Confirm(int difficulty)
		{
			// The controller never invokes mConfirmAction itself; it hands the callback to the
			// view model together with the difficulty and skip flag, then hides.
			mCharacterSelectionViewModel.Confirm(difficulty, mSkipTutorial, mConfirmAction);
			Show(false);
		}

		private void Back()
		{
			// Hiding first removes the close-input delegate and the controller listener before the
			// back callback runs. The callback may be null.
			Show(false);
			mBackAction?.Invoke();
		}

		public override void Show(bool active)
		{
			base.Show(active);
			if (active)
			{
				// Register returns an IDisposable that is kept so Show(false) or Dispose can undo
				// the registration.
				mInputDelegates = mInputManager.Register(
					new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, data => Back())
				);
				
				mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
				// Applies the focus rule once at once for the last used controller, so focus is
				// right without waiting for a change event.
				OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
			}
			else
			{
				mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;

				mInputDelegates?.Dispose();
				mInputDelegates = null;
			}
		}

		private void OnActiveControllerChanged(InputType type)
		{
			// Joystick and Mouse focus the Start button only when nothing is selected or the
			// selected object is inactive in the hierarchy. Keyboard clears the selection, and any
			// other input type leaves it unchanged.
			switch (type)
			{
				case InputType.Joystick:
					if (UnityEventSystem.Instance.CurrentSelectedUIElement == null ||
					    UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy == false)
					{
						UnityEventSystem.Instance.SetSelectedUIElement(mView.StartButton.gameObject);
					}

					break;
				case InputType.Keyboard:
					UnityEventSystem.Instance.SetSelectedUIElement(null);
					break;
				case InputType.Mouse:
					if (UnityEventSystem.Instance.CurrentSelectedUIElement == null ||
					    UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy == false)
					{
						UnityEventSystem.Instance.SetSelectedUIElement(mView.StartButton.gameObject);
					}

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Repeats the hide cleanup so the event handler and input registration do not outlive the
		/// controller if it is disposed while shown.
		/// </summary>
		public override void Dispose()
		{
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
			mInputDelegates?.Dispose();
			mInputDelegates = null;

			base.Dispose();
		}
	}
}
