/*
 * Subscribes a callback to web exceptions and returns an IDisposable for the subscription.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using System.Net;

    public interface IErrorProvider {
        IDisposable SubscribeForErrors(Action<WebException> onException);
    }
}
