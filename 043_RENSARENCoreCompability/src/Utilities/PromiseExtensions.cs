/*
 * Promise helpers: Join builds a JoinPromise from one promise and others, ThenIf gates a
 * continuation on the resolved value, LogError sends failures to Logger.Error, and
 * ForwardToNothing turns a typed promise into one of Nothing while running a side action.
 */
using System;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using System.Linq;
using Enumerable = System.Linq.Enumerable;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Core.Compability.Utilities
{
    public static class PromiseExtensions
    {
        public static IPromise<TResult> Join<TPromise, TResult>(this IPromise<TPromise> self,
            Func<System.Collections.Generic.IEnumerable<TPromise>, TResult> converter,
            params IPromise<TPromise>[] others)
        {
            // Union yields self first, then each other promise in order, skipping any that the
            // comparer reports as already seen, so a promise passed twice is joined only once.
            return new JoinPromise<TPromise, TResult>(converter,
                self.AsEnumerable().Union(others, new AotCompatibleComparer<IPromise<TPromise>>()).ToArray());
        }

        public static IPromise<TPromise> ThenIf<TPromise>(this IPromise<TPromise> self, Predicate<TPromise> predicate,
            Action<IPromise<TPromise>> func)
        {
            return self.Then(p => ExecuteIf(predicate, func, p));
        }

        public static IPromise<T> LogError<T>(this IPromise<T> promise)
        {
            promise.OnError(p => Logger.Error(LogMessage.CreateFromException(p.Error)));
            return promise;
        }

        public static void ExecuteIf<TPromise>(Predicate<TPromise> predicate, Action<IPromise<TPromise>> func,
            IPromise<TPromise> p)
        {
            // A false predicate skips func without any signal; the promise itself is left
            // unchanged.
            if (predicate(p.Value))
                func(p);
        }

        public static IPromise<Nothing> ForwardToNothing<T>(this IPromise<T> self, Action<T> thenAction, Func<Exception, Exception> convertException)
        {
            var result = new Promise<Nothing>();
            self.Then(p =>
            {
                try
                {
                    // If thenAction throws, the exception becomes the result's error instead of
                    // propagating out of the source promise's callback.
                    thenAction(p.Value);
                    result.Set(new Nothing());
                }
                catch (Exception exception)
                {
                    result.Set(exception);
                }
            }).OnError(p => result.Set(convertException(p.Error)));
            return result;
        }
    }
}
