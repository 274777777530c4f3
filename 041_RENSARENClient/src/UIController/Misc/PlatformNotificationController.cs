/*
 * Shows a platform notification dialog with a half-transparent blocker behind it, on a canvas
 * found by the name PlatformNotificationCanvas. With an onCancel callback it offers yes and no;
 * without one it offers a single OK button, and cancel input then also confirms. Controller input
 * goes through the dialog's own input map, and a release action answers only when the matching
 * press was seen first. Every answer pops the map, runs the callback and calls Dispose, which
 * reports through onDisposed so a queue owner can show the next notification.
 */
using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;

namespace RENSAREN.Client.UIController.Misc
{
	public class PlatformNotificationController : IDisposable
	{
		private SceneBlockerView mSceneBlocker;
		private ConfirmOrCancelDialogView mView;
		private readonly IDisposable mInputActionList;
		private readonly IInputManager mInputManager;
		private readonly Action mOnDisposed;
		private InputMapObject mInputHandle;
		private IDisposable mGlyphBindings;
		/// <summary>
		/// Set by the press actions; the release actions act only when the matching flag is set, so
		/// a release whose press came before these registrations is ignored.
		/// </summary>
		private bool mCancelDown;
		private bool mConfirmDown;

		public PlatformNotificationController(IInputManager inputManager, string descriptionLocaId, Action onConfirm = null, Action onCancel = null, Action onDisposed = null)
		{
			mInputManager = inputManager;
			mOnDisposed = onDisposed;
			mView = new ConfirmOrCancelDialogView();
			mView.DescriptionText.Text = LocalizationManager.Translate(descriptionLocaId);
			// The canvas must exist, because its RectTransform and transform are used without a
			// null check.
			var canvas = UnityEngine.GameObject.Find("PlatformNotificationCanvas");
			mSceneBlocker = new SceneBlockerView();
			var color = mSceneBlocker.Image.color;
			// Alpha 0.5 keeps the blocker's own color but lets the scene behind show through at
			// half strength.
			color.a = 0.5f;
			mSceneBlocker.Image.color = color;
			mSceneBlocker.UIRectStretch.Target = canvas.GetComponent<UnityEngine.RectTransform>();
			mSceneBlocker.gameObject.transform.SetParent(canvas.transform, false);
			mView.gameObject.transform.SetParent(canvas.transform, false);
			// On Xbox One the blocker image drops its material and sprite, so it draws as a plain
			// rectangle in the tinted color.
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.XboxOne)
			{
				mSceneBlocker.Image.material = null;
				mSceneBlocker.Image.sprite = null;
			}
			mView.YesButton.onClick.AddListener(delegate
			{
				// The map is popped before the callback, so code run by onConfirm already sees
				// input without this dialog's map; nulling the handle keeps Dispose from popping
				// it again.
				if (mInputHandle != null)
				{
					mInputManager.PopMap(mInputHandle);
					mInputHandle = null;
				}

				onConfirm?.Invoke();
				Dispose();
			});
			mView.NoButton.onClick.AddListener(delegate
			{
				if (mInputHandle != null)
				{
					mInputManager.PopMap(mInputHandle);
					mInputHandle = null;
				}

				onCancel?.Invoke();
				Dispose();
			});
			// Without onCancel the no button is hidden and the yes button is captioned as OK.
			if (onCancel != null)
			{
				mView.YesText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.YesButton.Caption");
				mView.NoText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.NoButton.Caption");
				mView.NoButton.gameObject.SetActive(true);
			}
			else
			{
				mView.YesText.Text = LocalizationManager.Translate("ConfirmOrCancelDialog.OkButton.Caption");
				mView.NoButton.gameObject.SetActive(false);
			}

			mInputHandle = mInputManager.PushMap(InputMaps.PlatformNotification);
			mInputActionList = mInputManager.Register(new InputActionDelegate[4]
			{
				new InputActionDelegate(RewiredConsts.Action.PlatformNotification_PlatformCancel, delegate
				{
					mCancelDown = true;
				}),
				new InputActionDelegate(RewiredConsts.Action.PlatformNotification_PlatformConfirm, delegate
				{
					mConfirmDown = true;
				}),
				new InputActionDelegate(RewiredConsts.Action.PlatformNotification_PlatformCancelRelease, delegate
				{
					if (mCancelDown)
					{
						if (mInputHandle != null)
						{
							mInputManager.PopMap(mInputHandle);
							mInputHandle = null;
						}
						// With no onCancel, cancel input acts as OK and runs onConfirm instead.
						if (onCancel != null)
						{
							onCancel();
						}
						else
						{
							onConfirm?.Invoke();
						}

						Dispose();
					}
				}),
				new InputActionDelegate(RewiredConsts.Action.PlatformNotification_PlatformConfirmRelease, delegate
				{
					if (mConfirmDown)
					{
						if (mInputHandle != null)
						{
							mInputManager.PopMap(mInputHandle);
							mInputHandle = null;
						}
						onConfirm?.Invoke();
						Dispose();
					}
				})
			});

			mGlyphBindings = mInputManager.Glyphs.Bind(UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.PlatformNotification_PlatformConfirmRelease, mView.ConfirmGlyphAnchor), UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.PlatformNotification_PlatformCancelRelease, mView.CancelGlyphAnchor));
		}

		public void Close()
		{
			Dispose();
		}

		public void Dispose()
		{
			mConfirmDown = false;
			mConfirmDown = false;
			if (mInputHandle != null)
			{
				mInputManager.PopMap(mInputHandle);
				mInputHandle = null;
			}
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
			mOnDisposed?.Invoke();
		}

		/// <summary>
		/// Replaces the handle that later pops use, so an answer or Dispose pops the map passed
		/// here instead of the one pushed in the constructor.
		/// </summary>
		public void SetNewInputHandle(InputMapObject inputMapObject)
		{
			mInputHandle = inputMapObject;
		}
	}
}
