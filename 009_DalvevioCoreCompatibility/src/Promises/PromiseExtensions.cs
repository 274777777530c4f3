/*
 * Extension methods that chain legacy promises: ForwardTo completes a target from a source through
 * a transformer or process action, FollowedBy chains a second promise-returning step, and
 * PeelWebResponse turns a web response into its body, failing on non-OK status. Source failures
 * are copied into the target through OnError, and exceptions thrown by a transformer become the
 * target's error. Wait and Await block the caller on a promise through
 * MultiThreadedPromiseDecorator, with Await returning the value or throwing when time runs out.
 */
using System;
using System.Net;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Core.Compatibility.Timers;

namespace Dalvevio.Core.Compatibility.Promises
{
    public static class PromiseExtensions
    {
        public static Promise<TTarget> ForwardTo<TSource, TTarget>(this IPromise<TSource> sourcePromise, Func<TSource, TTarget> transformer)
        {
            // A concrete Promise passes its unhandled-error setting on to the new target; any
            // other IPromise implementation gets a target that throws unhandled errors.
            var sourceAsPromise = sourcePromise as Promise<TSource>;

            if (sourceAsPromise != null)
            {
                return sourcePromise.ForwardTo(new Promise<TTarget>(sourceAsPromise.mThrowUnhandledError), transformer);
            }

            return sourcePromise.ForwardTo(new Promise<TTarget>(), transformer);
        }


        public static Promise<TTarget> ForwardTo<TSource, TTarget>(this IPromise<TSource> sourcePromise, Promise<TTarget> targetPromise, Action<TSource, Promise<TTarget>> processAction)
        {
            // The process action must complete the target itself; for a concrete Promise this
            // takes the source's single OnError slot, so forwarding the same source twice throws
            // PromiseOnErrorSetTwice.
            sourcePromise.Then(p => processAction(p.Value, targetPromise))
                .OnError(p => targetPromise.Set(p.Error));

            return targetPromise;
        }

        public static Promise<T> ForwardTo<T>(this IPromise<T> sourcePromise, Promise<T> targetPromise)
        {
            return sourcePromise.ForwardTo(targetPromise, v => v);
        }
        
        public static Promise<TTarget> ForwardTo<TSource, TTarget>(this IPromise<TSource> sourcePromise, Promise<TTarget> targetPromise, Func<TSource, TTarget> transformer)
        {
            sourcePromise.Then(p => TransformPromiseValue(targetPromise, transformer, p))
                .OnError(p => targetPromise.Set(p.Error));

            return targetPromise;
        }

        private static void TransformPromiseValue<TSource, TTarget>(Promise<TTarget> targetPromise, Func<TSource, TTarget> transformer, IPromise<TSource> sourcePromise)
        {
            try
            {
                targetPromise.Set(transformer(sourcePromise.Value));
            }
            catch (Exception ex)
            {
                // If the target already finished, the exception came from Set itself, such as
                // PromiseHasError or a throw from one of the target's callbacks, so it is rethrown
                // instead of setting the target twice.
                if (targetPromise.HasFinished)
                {
                    throw;
                }
                targetPromise.Set(ex);
            }
        }

        public static void FollowedBy<T1, T2>(this IPromise<T1> promise1, Func<T1, IPromise<T2>> action, Promise<T2> targetPromise)
        {
            promise1.FollowedBy(action, targetPromise, v => v);
        }

        public static void FollowedBy<T1, T2, T3>(this IPromise<T1> promise1, Func<T1, IPromise<T2>> action, Promise<T3> targetPromise, Func<T2, T3> transformer)
        {
            // The inner error callback reports a failure of the second step, the outer one a
            // failure of the first; either lands in targetPromise. If promise1 yields 3 and
            // action(3) yields "x", the transformer's result for "x" sets the target.
            promise1.Then(p1 => action(p1.Value)
                                .Then(p2 => TransformPromiseValue(targetPromise, transformer, p2))
                                .OnError(p2 => targetPromise.Set(p2.Error)))
                .OnError(p1 => targetPromise.Set(p1.Error));
        }

        /// <summary>
        /// Waits for the promise to be set by the owner.
        /// Returns immediately with promise already set.
        /// Blocking method. Blocks the current thread until the promise finishes or a timeout occurs.
        /// On timeout, the promise's value does not change.
        /// </summary>
        /// <param name="timeOut">Wait the specified time</param>
        /// <param name="synchronizationContext">Sets the synchronization context in which the timeout is measured. Typically StandardWeb is measured in realtime.</param>
        /// <returns>True if the promise was finished anyway or false if the operation was canceled</returns>
        public static bool Wait<T>(this IPromise<T> self, TimeSpan timeOut, ISynchronizationContext synchronizationContext)
        {
            if (synchronizationContext == null)
            {
                throw new ArgumentNullException("synchronizationContext");
            }

			// Each overload receives null unless the context is of its type, so only the matching
			// check acts.
			ValidateSynchronizationContext(synchronizationContext as TransientSynchronizationContext);
			ValidateSynchronizationContext(synchronizationContext as ThreadSafeSynchronizationContext);

            MultiThreadedPromiseDecorator<T> multiThreadedPromise = null;
            // A plain Promise is wrapped with the given context; an existing decorator is reused
            // only when its own ValidateSynchronizationContext accepts the context.
            if (self is Promise<T>)
            {
                multiThreadedPromise = new MultiThreadedPromiseDecorator<T>(self as Promise<T>, synchronizationContext);
            }
            if (self is MultiThreadedPromiseDecorator<T>)
            {
                multiThreadedPromise = self as MultiThreadedPromiseDecorator<T>;
                if (!multiThreadedPromise.ValidateSynchronizationContext(synchronizationContext))
                {
                    throw new InvalidOperationException(
                            "Synchronization context to wait on differs from MultiThreadedPromiseDecorator's synchronization context!");
                }
            }

            if (multiThreadedPromise == null)
            {
                // Any other IPromise implementation cannot be waited on.
                throw new ArgumentException("Self may only be of type Promise or MultiThreadedPromiseDecorator!");
            }

            return multiThreadedPromise.Wait(timeOut);
        }

		private static void ValidateSynchronizationContext(TransientSynchronizationContext transientSynchronizationContext)
		{
			if (transientSynchronizationContext == null)
			{
				return;
			}

			UnitySafeGuard.Verify("TransientSynchronizationContext");
		}

		private static void ValidateSynchronizationContext(ThreadSafeSynchronizationContext threadSafeSynchronizationContext)
		{		
		}

        public static T Await<T>(this IPromise<T> self, TimeSpan timeOut, ISynchronizationContext synchronizationContext)
        {
            self.Wait<T>(timeOut, synchronizationContext);
            // Completion is judged from HasFinished after the wait, so a timeout becomes
            // PromiseNotFinished.
            if (self.HasFinished == false)
            {
                throw new PromiseNotFinished("Waiting for promise timed out.");
            }

            // A failed promise throws PromiseHasError here, through Value.
            return self.Value;
        }

        /// <summary>
        /// Same as Await(TimeSpan.FromSeconds(10)) on a thread safe synchronization context.
        /// </summary>
        /// <returns>The value of the promise</returns>
        public static T Await<T>(this IPromise<T> self)
        {
			UnitySafeGuard.Verify("IPromise.Await()");

            try
            {
                self.Await(TimeSpan.FromSeconds(10), new ThreadSafeSynchronizationContext());
            }
            catch (PromiseHasError ex)
            {
                // Unwraps PromiseHasError so the caller sees the promise's original exception;
                // rethrowing it this way resets its stack trace.
                throw ex.InnerException;
            }

            if (self.HasFinished == false)
            {
                throw new PromiseNotFinished("Waiting for promise timed out.");
            }

            return self.Value;
        }

        /// <summary>
        /// Extracts the body of a WebResponse and forwards it to a promise of the desired type. Throws an exception if 
        /// the status code is not OK.
        /// </summary>
        public static IPromise<T> PeelWebResponse<T>(this IPromise<WebResponse<T>> webResponse) where T : class
        {
            // Identity transform, so the body itself is the result.
            return PeelWebResponse(webResponse, i => i);
        }

        public static IPromise<TResult> PeelWebResponse<TWebResult, TResult>(this IPromise<WebResponse<TWebResult>> webResponse, Func<TWebResult, TResult> transform) where TWebResult : class
        {
            return webResponse.ForwardTo(new Promise<TResult>(), w =>
                                                                     {
                                                                         // Any status other than 200 OK, including other 2xx
                                                                         // codes such as 204, throws a WebException, which
                                                                         // TransformPromiseValue catches and sets as the
                                                                         // target's error.
                                                                         if (w.HttpStatusCode != HttpStatusCode.OK)
                                                                         {
                                                                             var message = string.Format("Web request to {0} yielded status code {1}", w.RequestUri, w.HttpStatusCode);

                                                                             throw new WebException(message);
                                                                         }

                                                                         return transform(w.Body);
                                                                     });
        }
    }
}
