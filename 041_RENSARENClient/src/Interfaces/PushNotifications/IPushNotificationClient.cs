/*
 * A disposable client that obtains a push token as a string through a promise.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.PushNotifications
{
    public interface IPushNotificationClient : IDisposable
    {
        IPromise<string> InitializePushToken();
    }
}
