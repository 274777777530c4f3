namespace FENREREN.PushNotifications
{
	/// <summary>
	/// Push notification requests the SDK hands to the native side of the platform.
	/// </summary>
	public interface IRemoteNotificationsController
	{
		void registerForRemoteNotification ();

		void unregisterFromRemoteNotification ();

		void subscribeToGroup (string groupId);

		void unsubscribeFromGroup (string groupId);

		void setPushNotificationsIcon (string iconName);
	}
}
