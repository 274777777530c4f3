/*
 * Shows platform errors one at a time. Enqueue adds an error with its callbacks, and a new
 * PlatformNotificationController is created only when none is showing. The controller's onDisposed
 * hook clears the current one and opens the next queued entry, so entries appear in the order they
 * arrived.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Platform;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;

namespace RENSAREN.Client.UIController.Misc
{
	public class PlatformNotificationManager : IPlatformNotificationManager
	{
		private readonly IInputManager mInputManager;
		private readonly Queue<Notification> mNotifications = new Queue<Notification>();
		private PlatformNotificationController mCurrentNotification;

		public PlatformNotificationManager(IInputManager inputManager)
		{
			mInputManager = inputManager;
		}

		public void Enqueue(PlatformError error, Action confirm, Action cancel)
		{
			mNotifications.Enqueue(new Notification(error, confirm, cancel));

			// For example, enqueuing A and then B shows A at once, while B waits until A is
			// disposed.
			if (mCurrentNotification == null)
			{
				ProcessQueue();
			}
		}

		private void ProcessQueue()
		{
			if (mNotifications.Count > 0)
			{
				Notification notification = mNotifications.Dequeue();
				mCurrentNotification = new PlatformNotificationController(mInputManager, PlatformErrorMessages.GetLocalizationId(notification.Error), notification.Confirm, notification.Cancel, OnNotificationDisposed);
			}
		}

		private void OnNotificationDisposed()
		{
			mCurrentNotification = null;
			ProcessQueue();
		}

		/// <summary>
		/// The queue is emptied before disposing, so the ProcessQueue run by the dispose callback
		/// finds nothing and opens no further notification.
		/// </summary>
		public void Clear()
		{
			mNotifications.Clear();
			mCurrentNotification?.Dispose();
			mCurrentNotification = null;
		}

		/// <summary>
		/// Requires a notification to be showing, because the call goes straight to
		/// mCurrentNotification.
		/// </summary>
		public void SetNewInputHandle(InputMapObject inputMapObject)
		{
			mCurrentNotification.SetNewInputHandle(inputMapObject);
		}

		private struct Notification
		{
			public readonly PlatformError Error;
			public readonly Action Confirm;
			public readonly Action Cancel;

			public Notification(PlatformError error, Action confirm, Action cancel)
			{
				Error = error;
				Confirm = confirm;
				Cancel = cancel;
			}
		}
	}
}
