/*
 * Decides asynchronously, per URI, whether an exception is ignored, the request repeated, or the
 * exception rethrown; it is also told of successful requests.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;

    public interface IExceptionHandler {
        IPromise<ProcessingOption> OnExceptionAsync(Uri uri, Exception exception);
        void RequestSucceeded(Uri uri);
    }
}
