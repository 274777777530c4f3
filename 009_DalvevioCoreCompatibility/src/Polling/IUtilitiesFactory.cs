/*
 * Creates an asynchronous poller from a pull function that returns a promise of items and a push
 * action taking one item; both arguments are marked NotNull.
 */
namespace Dalvevio.Core.Compatibility.Polling {
    using System;
    using System.Collections.Generic;
    using Annotations.ReSharper;
    using Promises;

    public interface IUtilitiesFactory {
        IAsyncPushToPull GetAsyncPullToPush<T>([NotNull] Func<IPromise<IEnumerable<T>>> pull, [NotNull] Action<T> push);
    }
}
