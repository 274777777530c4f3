using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.PushNotifications
{
    /// <summary>
    /// Push client of the mobile platforms: the push token is what the Pushwoosh bridge receives
    /// when the device registers; a failed registration fails the token request with its error.
    /// The bridge is listened to from construction on, so a result that comes before the token is
    /// asked for (the device registers at start, before the log-in) is kept for it.
    /// </summary>
    public class PushWooshClient : IPushNotificationClient
    {
        private readonly IPushwooshBridge mPushwooshBridge;
        private Promise<string> mPushToken;
        private string mToken;
        private string mError;

        public PushWooshClient(IPushwooshBridge pushwooshBridge)
        {
            mPushwooshBridge = pushwooshBridge;
            mPushwooshBridge.OnRegistrationSucceeded += OnRegistrationSucceeded;
            mPushwooshBridge.OnRegistrationFailed += OnRegistrationFailed;
        }

        /// <summary>
        /// Settled at once with the bridge's last registration result, or by the next one when
        /// none has come yet.
        /// </summary>
        public IPromise<string> InitializePushToken()
        {
            mPushToken = new Promise<string>(false);
            if (mToken != null || mError != null)
            {
                SettlePushToken();
            }
            return mPushToken;
        }

        private void OnRegistrationSucceeded(string token)
        {
            mToken = token;
            mError = null;
            SettlePushToken();
        }

        private void OnRegistrationFailed(string error)
        {
            mToken = null;
            mError = error;
            SettlePushToken();
        }

        private void SettlePushToken()
        {
            if (mPushToken == null || mPushToken.HasFinished)
            {
                return;
            }
            if (mToken != null)
            {
                mPushToken.Set(mToken);
            }
            else
            {
                mPushToken.Set(new InvalidOperationException("Push notification registration failed: " + mError));
            }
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
