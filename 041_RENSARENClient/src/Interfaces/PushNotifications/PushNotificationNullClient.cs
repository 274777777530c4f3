using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.PushNotifications
{
    /// <summary>
    /// Push client of the platforms that have no push service (standalone, editor): the token
    /// request fails at once, so the account adapter logs it and registers no device.
    /// </summary>
    public class PushNotificationNullClient : IPushNotificationClient
    {
        public IPromise<string> InitializePushToken()
        {
            var result = new Promise<string>(false);
            result.Set(new NotSupportedException("Push notifications are not available on this platform"));
            return result;
        }

        public void Dispose()
        {
        }
    }
}
