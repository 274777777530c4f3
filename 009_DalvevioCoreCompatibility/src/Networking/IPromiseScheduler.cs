/*
 * Accepts actions queued for later execution.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;

    public interface IPromiseScheduler {
        void QueueAction(Action action);
    }
}
