/*
 * PushwooshBridge is a Unity component that turns push-notification registration results into two
 * events. Its private handlers take a token or an error string and pass it to the matching event,
 * or do nothing when nobody subscribed. UncastGameObject hands out the component's gameObject
 * typed as object.
 */
using System;

using RENSAREN.Client.Interfaces;

using UnityEngine;

namespace RENSAREN.Client.APlayIntegration
{
	public class PushwooshBridge : MonoBehaviour, IPushwooshBridge
	{
		private Action<string>		mOnRegistrationSucceededDelegate = null;
		private Action<string>		mOnRegistrationFailedDelegate = null;
		public event Action<string> OnRegistrationSucceeded
		{
			add { mOnRegistrationSucceededDelegate += value; }
			remove { mOnRegistrationSucceededDelegate -= value; }
		}
		public event Action<string> OnRegistrationFailed
		{
			add { mOnRegistrationFailedDelegate += value; }
			remove { mOnRegistrationFailedDelegate -= value; }
		}

		public object UncastGameObject { get { return gameObject; } }

		private void onRegisteredForPushNotifications(string aToken)
		{
			// The token string is passed on exactly as received.
			if (mOnRegistrationSucceededDelegate != null) { mOnRegistrationSucceededDelegate(aToken); }
		}

		private void onFailedToRegisteredForPushNotifications(string aError)
		{
			if (mOnRegistrationFailedDelegate != null) { mOnRegistrationFailedDelegate(aError); }
		}

		private void onPushNotificationsReceived(string aPayload)
		{
		}
	}
}
