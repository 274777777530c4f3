/*
 * Shows a modal yes/no dialog on a UI layer above a scene blocker and routes both the buttons and
 * controller input to the onConfirm or onCancel callback. Construction pushes the dialog's input
 * map, registers the two release actions and binds the button glyphs. Every answer path runs its
 * callback and then Dispose, which releases all of these and reports through onDisposed at the
 * end.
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
	public class ConfirmOrCancelDialogController : IDisposable
	{
		private SceneBlockerView mSceneBlocker;
		private ConfirmOrCancelDialogView mView;
		private readonly IDisposable mInputActionList;
		private IInputManager mInputManager;
		private readonly Action mOnDisposed;
		private InputMapObject mInputHandle;
		private IDisposable mGlyphBindings;

		public ConfirmOrCancelDialogController(IUnityUIManager uiManager, IInputManager inputManager, string descriptionLocaId, Action onConfirm = null, Action onCancel = null, PrivivioUILayerId layerId = PrivivioUILayerId.Overlay, Action onDisposed = null)
		{
			mInputManager = inputManager;
			mOnDisposed = onDisposed;
			mView = new ConfirmOrCancelDialogView();

			var layer = uiManager.GetLayer(layerId);
			mView.YesText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.YesButton.Caption");
			mView.NoText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.NoButton.Caption");
			mView.DescriptionText.Text = LocalizationManager.Translate(descriptionLocaId);
			// The blocker is moved to the front first and the dialog after it, so the dialog ends
			// up above the blocker, which covers everything behind.
			mSceneBlocker = uiManager.CreateSceneBlocker(layer.Id);
			layer.MoveToFront(mSceneBlocker.gameObject);
			layer.TransferObject(mView.gameObject);
			layer.MoveToFront(mView.gameObject);
			// Each answer path invokes its callback before Dispose, so the callback runs while the
			// dialog, its input map and its glyphs are still in place.
			mView.YesButton.onClick.AddListener(delegate
			{
				onConfirm?.Invoke();
				Dispose();
			});
			mView.NoButton.onClick.AddListener(delegate
			{
				onCancel?.Invoke();
				Dispose();
			});
			mInputHandle = mInputManager.PushMap(InputMaps.ConfirmOrCancelDialog);
			// Cancel listens on 353 and confirm on 352, matching the glyphs below.
			mInputActionList = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialogReleased, delegate
			{
				onCancel?.Invoke();
				Dispose();
			}), new InputActionDelegate(RewiredConsts.Action.ConfirmOrCancelDialog_ConfirmDialogReleased, delegate
			{
				onConfirm?.Invoke();
				Dispose();
			}));

			// The confirm and cancel glyphs are drawn at the view's anchors for the same release
			// actions that are registered above.
			mGlyphBindings = mInputManager.Glyphs.Bind(UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.ConfirmOrCancelDialog_ConfirmDialogReleased, mView.ConfirmGlyphAnchor), UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.ConfirmOrCancelDialog_CancelDialogReleased, mView.CancelGlyphAnchor));
		}

		/// <summary>
		/// Releases input actions, glyphs, view, blocker and input map in that order, and calls
		/// onDisposed last, once everything is gone. Only the view and the blocker are checked for
		/// null; the input registrations and the map are released on each call.
		/// </summary>
		public void Dispose()
		{
			mInputActionList.Dispose();
			mGlyphBindings.Dispose();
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

			mInputManager.PopMap(mInputHandle);
			mInputHandle = null;
			mOnDisposed?.Invoke();
		}
	}
}
