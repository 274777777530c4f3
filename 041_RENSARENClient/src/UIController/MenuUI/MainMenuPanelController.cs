/*
 * Drives the main menu panel. The constructor sets localized button labels, hides Exit when the
 * runtime cannot quit, wires each button to a callback supplied by the caller, and binds the Load
 * and Multiplayer buttons to view-model flags. Show toggles the profile display and, while the
 * panel is visible, follows the active input device: gamepad and keyboard keep a selected button
 * so navigation has a starting point, and mouse clears the selection. UpdateSelectedButton is
 * shared by the bindings and moves the selection only when the panel is shown and no active
 * element is selected.
 */
namespace RENSAREN.Client.UIController.MenuUI;

using System;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.UIController.StateMachine;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanelController : AnUIController
{
	private readonly IRuntimePlatform mRuntime;

	private readonly IPlatform mPlatform;

	private readonly IInputManager mInputManager;

	private readonly MainMenuPanelView mView;

	private readonly IMainMenuViewModel mViewModel;

	/// <summary>
	/// Called from Show with whether the profile display should be visible; the value is false
	/// whenever the panel hides.
	/// </summary>
	private readonly Action<bool> mShowProfileDisplay;

	public MainMenuPanelController(MainMenuPanelView view, IMainMenuViewModel viewModel, IRuntimePlatform runtime, IPlatform platform, IInputManager inputManager, Action openCharacterSelection, Action openLoadGame, Action openMultiplayer, Action openSettings, Action<bool> showProfileDisplay, Action showCredits)
		: base(view.gameObject)
	{
		mView = view;
		mViewModel = viewModel;
		mRuntime = runtime;
		mPlatform = platform;
		mInputManager = inputManager;
		mShowProfileDisplay = showProfileDisplay;
		mView.StartCampaignButton.Text.Text = LocalizationManager.Translate("MainMenu.NewCampaign");
		mView.LoadCampaignButton.Text.Text = LocalizationManager.Translate("MainMenu.LoadCampaign");
		mView.MultiplayerButton.Text.Text = LocalizationManager.Translate("MainMenu.Multiplayer");
		mView.OptionsButton.Text.Text = LocalizationManager.Translate("MainMenu.Options");
		mView.CreditsButton.Text.Text = LocalizationManager.Translate("Menu.Credits");
		mView.ExitButton.Text.Text = LocalizationManager.Translate("MainMenu.Exit");
		// Exit is shown only on runtimes that report they can quit; its click handler calls
		// QuitGame.
		mView.ExitButton.gameObject.SetActive(runtime.CanQuitGame);
		BindingRepository.Click(mView.StartCampaignButton.JANButton, openCharacterSelection);
		// After each change, the selection falls back to Start Campaign if no active element is
		// selected.
		BindingRepository.Bind(mViewModel.LoadGameViewModel.IsEnabled, delegate(bool value)
		{
			mView.LoadCampaignButton.JANButton.interactable = value;
			UpdateSelectedButton(mView.StartCampaignButton.gameObject);
		});
		// Hiding the multiplayer button deactivates it, so if it was selected,
		// UpdateSelectedButton moves the selection to Start Campaign.
		BindingRepository.Bind(viewModel.MultiplayerPanel.ShowPlayMultiplayer, delegate(bool value)
		{
			mView.MultiplayerButton.JANButton.gameObject.SetActive(value);
			mView.MultiplayerButton.JANButton.interactable = value;
			UpdateSelectedButton(mView.StartCampaignButton.gameObject);
		});
		BindingRepository.Click(mView.LoadCampaignButton.JANButton, openLoadGame);
		BindingRepository.Click(mView.ExitButton.JANButton, ExitGame);
		BindingRepository.Click(mView.MultiplayerButton.JANButton, openMultiplayer);
		BindingRepository.Click(mView.OptionsButton.JANButton, openSettings);
		BindingRepository.Click(mView.CreditsButton.JANButton, showCredits);
		BindingRepository.Initialize();
	}

	private void ExitGame()
	{
		mRuntime.QuitGame();
	}

	public override void Dispose()
	{
		// Detached here as well, for the case where the controller is disposed while still shown.
		mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
		base.Dispose();
	}

	public override void Show(bool active)
	{
		base.Show(active);
		// The & on two bools evaluates both sides. The result is true only when the platform
		// allows switching user and the panel is being shown.
		mShowProfileDisplay(mPlatform.Settings.CanSwitchUser & active);
		if (active)
		{
			// The handler is attached only while the panel is shown. It is also called once
			// straight away with the last active device, so the selection is correct without
			// waiting for a device change.
			mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
			OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
		}
		else
		{
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
		}
	}

	/// <summary>
	/// Only Joystick, Mouse and Keyboard are handled; any other input type leaves the selection
	/// unchanged.
	/// </summary>
	private void OnActiveControllerChanged(InputType type)
	{
		switch (type)
		{
		case InputType.Joystick:
			if (UnityEventSystem.Instance.CurrentSelectedUIElement == null || !UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy)
			{
				UnityEventSystem.Instance.SetSelectedUIElement(mView.StartCampaignButton.gameObject);
			}
			break;
		case InputType.Mouse:
			UnityEventSystem.Instance.SetSelectedUIElement(null);
			break;
		case InputType.Keyboard:
			if (UnityEventSystem.Instance.CurrentSelectedUIElement == null || !UnityEventSystem.Instance.CurrentSelectedUIElement.activeInHierarchy)
			{
				UnityEventSystem.Instance.SetSelectedUIElement(mView.StartCampaignButton.gameObject);
			}
			break;
		}
	}

	private void UpdateSelectedButton(GameObject button)
	{
		// Bindings may fire while the panel is hidden, so the selection is touched only when it is
		// shown. An existing selection that is still active in the hierarchy is kept.
		if (IsShown)
		{
			GameObject currentSelectedUIElement = UnityEventSystem.Instance.CurrentSelectedUIElement;
			if (currentSelectedUIElement == null || !currentSelectedUIElement.activeInHierarchy)
			{
				UnityEventSystem.Instance.SetSelectedUIElement(button);
			}
		}
	}
}
