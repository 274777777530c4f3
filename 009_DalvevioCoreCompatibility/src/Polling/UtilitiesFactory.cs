/*
 * Creates the polling helpers, wrapping a synchronous pull in PushToPull or a promise-returning
 * pull in AsyncPullToPush, each with the given push callback; PushToPull rejects null arguments.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.Polling
{
    /// <summary>
    /// Creates the polling helpers.
    /// </summary>
    public sealed class UtilitiesFactory : IUtilitiesFactory
    {
        public IPushToPull GetPushToPull<T>(Func<IEnumerable<T>> pull, Action<T> push)
        {
            return new PushToPull<T>(pull, push);
        }

        public IAsyncPushToPull GetAsyncPullToPush<T>(Func<IPromise<IEnumerable<T>>> pull, Action<T> push)
        {
            return new AsyncPullToPush<T>(pull, push);
        }
    }
}
