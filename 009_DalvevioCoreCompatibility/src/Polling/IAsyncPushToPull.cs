/*
 * Tick-driven poller that also exposes the promise of its ongoing operation.
 */
namespace Dalvevio.Core.Compatibility.Polling {
    using Promises;

    public interface IAsyncPushToPull : IPushToPull {
        IPromise<Nothing> OngoingOperation { get; }
    }
}
