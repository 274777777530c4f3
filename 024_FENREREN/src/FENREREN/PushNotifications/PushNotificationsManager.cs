using System;

namespace FENREREN.PushNotifications
{
    /// <summary>
    /// Hands the push messages that the native side delivers on to the game's listeners.
    /// </summary>
    public class PushNotificationsManager
    {
        private static PushNotificationsManager sInstance;

        public static PushNotificationsManager Instance
        {
            get { return sInstance ?? (sInstance = new PushNotificationsManager()); }
        }

        public event EventHandler<string> PNCallbackReceived;

        public void PNCallbackReceivedInvoker(object sender, string message)
        {
            PNCallbackReceived?.Invoke(sender, message);
        }
    }
}
