/*
 * Controls the matchmaking overlay, whose one action is cancelling matchmaking through the view
 * model's StopMatchmaking. The cancel button, a gamepad glyph and a registered cancel-release
 * input all lead there, and the button and glyph both depend on IsMatchmaking. While shown, the
 * panel pushes the ConfirmOrCancelDialog input map and swaps between the on-screen button for
 * mouse or keyboard and the glyph bar for gamepad. Dispose releases the input registration, the
 * glyph bar and any map still pushed.
 */
namespace RENSAREN.Client.UIController.MenuUI;

using System;
using System.Collections.Generic;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.StateMachine;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using UnityEngine;
using UnityEngine.UI;

public class MatchmakingPanelController : AnUIController
{
	private readonly MatchmakingPanelView mView;

	private readonly IMatchmakingPanelViewModel mViewModel;

	/// <summary>
	/// Registration of the cancel-release action. It is made once in the constructor and kept until
	/// Dispose, rather than tied to Show.
	/// </summary>
	private readonly IDisposable mInputActionList;

	private IInputManager mInputManager;

	/// <summary>
	/// Handle returned by PushMap while the panel is shown, and null otherwise, which lets Dispose
	/// tell whether a map still needs popping.
	/// </summary>
	private InputMapObject mInputHandle;

	private readonly MenuGlyphBarUiController mMenuGlyphBarUiController;

	public MatchmakingPanelController(IInputManager inputManager, MatchmakingPanelView view, IMatchmakingPanelViewModel viewModel)
		: base(view.gameObject)
	{
		mInputManager = inputManager;
		mView = view;
		mViewModel = viewModel;
		mView.Message.Text = LocalizationManager.Translate("MainMenu.MatchmakingPanel.Matchmaking");
		mView.CancelButton.Text.Text = LocalizationManager.Translate("MainMenu.MatchmakingPanel.Cancel");
		mView.CancelButton.gameObject.SetActive(true);
		// The cancel button is interactable only during matchmaking, and the glyph bar re-checks
		// the visibility condition of the cancel glyph.
		BindingRepository.Bind(mViewModel.IsMatchmaking, delegate(bool value)
		{
			mView.CancelButton.JANButton.interactable = value;
			mMenuGlyphBarUiController.UpdateGlyphVisibility(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialog);
		});
		BindingRepository.Click(mView.CancelButton.JANButton, viewModel.StopMatchmaking);
		// The cancel glyph is listed only while IsMatchmaking is true.
		List<GlyphBinding> bindings = new List<GlyphBinding>
		{
			new GlyphBinding(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialog, "MainMenu.MatchmakingPanel.Cancel", () => mViewModel.IsMatchmaking.Value)
		};
		mMenuGlyphBarUiController = new MenuGlyphBarUiController(mView.GlyphsAnchor, mInputManager, bindings);
		BindingRepository.Initialize();
		mInputActionList = mInputManager.Register(new InputActionDelegate[1]
		{
			new InputActionDelegate(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialogReleased, delegate
			{
				viewModel.StopMatchmaking();
			})
		});
	}

	public override void Show(bool active)
	{
		base.Show(active);
		if (active)
		{
			mInputHandle = mInputManager.PushMap(new InputMap[1] { InputMaps.ConfirmOrCancelDialog });
			// The layout is applied for the current device before subscribing, so it is already
			// correct when the panel first shows.
			OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
			mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
			return;
		}
		mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
		mInputManager.PopMap(mInputHandle);
		mInputHandle = null;
	}

	public override void Dispose()
	{
		base.Dispose();
		mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
		mInputActionList.Dispose();
		if (mInputHandle != null)
		{
			mInputManager.PopMap(mInputHandle);
			mInputHandle = null;
		}
		mMenuGlyphBarUiController.Dispose();
	}

	/// <summary>
	/// Gamepad users see the glyph bar in place of the cancel button; mouse and keyboard users see
	/// the button.
	/// </summary>
	private void OnActiveControllerChanged(InputType inputType)
	{
		switch (inputType)
		{
		case InputType.Joystick:
			mView.CancelButton.gameObject.SetActive(false);
			mView.GlyphsAnchor.gameObject.SetActive(true);
			break;
		case InputType.Mouse:
		case InputType.Keyboard:
			mView.CancelButton.gameObject.SetActive(true);
			mView.GlyphsAnchor.gameObject.SetActive(false);
			break;
		}
	}
}
