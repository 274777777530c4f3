/*
 * Shows a yes/no dialog with a countdown view set from duration. DisposeInput releases the input
 * (registered actions, glyphs and the pushed map), and every answer path calls it before running
 * its callback. Dispose calls it again and then destroys the view and the scene blocker.
 */
using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;

namespace RENSAREN.Client.UIController.Misc
{
	public class TimedConfirmOrCancelDialogController : IDisposable
	{
		private SceneBlockerView mSceneBlocker;
		private TimedConfirmOrCancelDialogView mView;
		private readonly IDisposable mInputActionList;
		private IInputManager mInputManager;
		private readonly float mDuration;
		private InputMapObject mInputHandle;
		private IDisposable mGlyphBindings;

		public TimedConfirmOrCancelDialogController(IUnityUIManager uiManager, IInputManager inputManager, string descriptionLocaId, float duration, Action onConfirm = null, Action onCancel = null, PrivivioUILayerId layerId = PrivivioUILayerId.Overlay)
		{
			mInputManager = inputManager;
			mDuration = duration;
			mView = new TimedConfirmOrCancelDialogView();
			// The duration is only handed to the view's remaining-time element; this controller
			// sets no timer of its own.
			mView.RemainingTime.Duration = mDuration;
			var layer = uiManager.GetLayer(layerId);
			mView.YesText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.YesButton.Caption");
			mView.NoText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.NoButton.Caption");
			mView.DescriptionText.Text = LocalizationManager.Translate(descriptionLocaId);
			// The blocker and the dialog are moved to the front in that order, so the dialog lies
			// above the blocker.
			mSceneBlocker = uiManager.CreateSceneBlocker(layer.Id);
			layer.MoveToFront(mSceneBlocker.gameObject);
			layer.TransferObject(mView.gameObject);
			layer.MoveToFront(mView.gameObject);
			mView.YesButton.onClick.AddListener(delegate
			{
				// Input is released before the callback, so a callback that opens another dialog
				// or pushes a map does so with this dialog's map already popped.
				DisposeInput();
				onConfirm?.Invoke();
				Dispose();
			});
			mView.NoButton.onClick.AddListener(delegate
			{
				DisposeInput();
				onCancel?.Invoke();
				Dispose();
			});
			mInputHandle = mInputManager.PushMap(InputMaps.ConfirmOrCancelDialog);
			mInputActionList = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialogReleased, delegate
			{
				DisposeInput();
				onCancel?.Invoke();
				Dispose();
			}), new InputActionDelegate(RewiredConsts.Action.ConfirmOrCancelDialog_ConfirmDialogReleased, delegate
			{
				DisposeInput();
				onConfirm?.Invoke();
				Dispose();
			}));
			mGlyphBindings = mInputManager.Glyphs.Bind(UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.ConfirmOrCancelDialog_ConfirmDialogReleased, mView.ConfirmGlyphAnchor), UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialogReleased, mView.CancelGlyphAnchor));
		}

		/// <summary>
		/// Releases input registrations, glyphs and the input map; safe to call more than once
		/// because the handle is nulled.
		/// </summary>
		private void DisposeInput()
		{
			// Actions, glyphs and map are released together under this one handle check, so a null
			// handle means all three are already gone.
			if (mInputHandle != null)
			{
				mInputActionList.Dispose();
				mGlyphBindings.Dispose();
				mInputManager.PopMap(mInputHandle);
				mInputHandle = null;
			}
		}

		/// <summary>
		/// Releases input if still held and destroys the views.
		/// </summary>
		public void Dispose()
		{
			DisposeInput();
			if (mView != null)
			{
				mView.YesButton.onClick.RemoveAllListeners();
				mView.NoButton.onClick.RemoveAllListeners();
				UnityEngine.Object.Destroy(mView.gameObject);
				mView = null;
			}

			if (mSceneBlocker != null)
			{
				UnityEngine.Object.Destroy(mSceneBlocker.gameObject);
				mSceneBlocker = null;
			}
		}
	}
}
