using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.PushNotifications
{
    /// <summary>
    /// Push client of the mobile platforms: the push token is what the Pushwoosh bridge receives
    /// when the device registers; a failed registration fails the token request with its error.
    /// </summary>
    public class PushWooshClient : IPushNotificationClient
    {
        private readonly IPushwooshBridge mPushwooshBridge;
        private Promise<string> mPushToken;

        public PushWooshClient(IPushwooshBridge pushwooshBridge)
        {
            mPushwooshBridge = pushwooshBridge;
        }

        /// <summary>
        /// Every call waits for the next registration result of the bridge.
        /// </summary>
        public IPromise<string> InitializePushToken()
        {
            mPushToken = new Promise<string>(false);
            mPushwooshBridge.OnRegistrationSucceeded += OnRegistrationSucceeded;
            mPushwooshBridge.OnRegistrationFailed += OnRegistrationFailed;
            return mPushToken;
        }

        private void OnRegistrationSucceeded(string token)
        {
            Unsubscribe();
            mPushToken.Set(token);
        }

        private void OnRegistrationFailed(string error)
        {
            Unsubscribe();
            mPushToken.Set(new InvalidOperationException("Push notification registration failed: " + error));
        }

        private void Unsubscribe()
        {
            mPushwooshBridge.OnRegistrationSucceeded -= OnRegistrationSucceeded;
            mPushwooshBridge.OnRegistrationFailed -= OnRegistrationFailed;
        }

        public void Dispose()
        {
            Unsubscribe();
        }
    }
}
