/*
 * Declares the native bridge operations as abstract members of a MonoBehaviour. Each platform
 * subclass can then live on a GameObject while controllers call it through this base type.
 */
using UnityEngine;

namespace FENREREN
{
	public abstract class UnityBridgePlugin : MonoBehaviour, IUnityBridge
	{
		#region IUnityBridge implementation
		public abstract string GetUserAgent ();
		public abstract void PNCallbackReceived (string message);
		public abstract void RegisterForRemoteNotification ();
		public abstract void UnregisterFromRemoteNotification ();
		public abstract void SubscribeToGroup (string groupId);
		public abstract void UnsubscribeFromGroup (string groupId);
		public abstract void ReceiveMessage (string method, object[] args);
		public abstract void SetPushNotificationsIcon (string iconName);
		#endregion
	}
}
