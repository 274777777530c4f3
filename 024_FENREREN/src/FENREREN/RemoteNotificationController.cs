/*
 * Implements IRemoteNotificationsController by forwarding every call, with its arguments, to the
 * UnityBridgePlugin supplied at construction; Platform passes in the Android bridge.
 */
using FENREREN.PushNotifications;
using System;

namespace FENREREN
{
	public class RemoteNotificationController : IRemoteNotificationsController
	{
		/// <summary>
		/// NonSerialized keeps the bridge reference out of serialization; it is set only through
		/// the constructor.
		/// </summary>
		[NonSerialized]
		public UnityBridgePlugin bridgeObj;
		
		public RemoteNotificationController(UnityBridgePlugin bridge)
		{
			bridgeObj = bridge;
		}
		
		#region IRemoteNotificationsController implementation

		public void registerForRemoteNotification ()
		{
			bridgeObj.RegisterForRemoteNotification ();
		}

		public void unregisterFromRemoteNotification ()
		{
			bridgeObj.UnregisterFromRemoteNotification ();
		}

		public void subscribeToGroup (string groupId)
		{
			bridgeObj.SubscribeToGroup (groupId);
		}

		public void unsubscribeFromGroup (string groupId)
		{
			bridgeObj.UnsubscribeFromGroup (groupId);
		}

		public void setPushNotificationsIcon (string iconName)
		{
			bridgeObj.SetPushNotificationsIcon (iconName);
		}
		#endregion
	}
}
