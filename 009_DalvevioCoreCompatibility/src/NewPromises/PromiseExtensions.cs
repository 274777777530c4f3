/*
 * Extension methods that build the new Promise API's combinators on Observe, Chain and completion
 * sources, and convert between new promises and the legacy IPromise types. Transform creates a
 * source from the receiver's factory and completes it from the receiver's outcome, so a failure of
 * the receiver becomes the failure of the result. OnCompleted and ObserveException rethrow the
 * exception after running their callback, while the HandleException variants do not rethrow it.
 * FromLegacyPromise and ToLegacy each copy a success value or an exception across, one in each
 * direction.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.NewPromises;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.NewPromises
{
    public static class PromiseExtensions
    {
        public static Promise<TResult> FromLegacyPromise<TResult>(this Dalvevio.Core.Compatibility.Promises.IPromise<TResult> self)
        {
            // The result comes from PromiseFactory.Current at call time, not from any factory tied
            // to the legacy promise.
            var source = PromiseFactory.Current.CreateSource<TResult>();

            self
                .Then(p => source.SetResult(p.Value))
                .OnError(p => source.SetException(p.Error));

            return source.Promise;
        }

        public static Promise OnCompleted(this Promise self, Action onCompleted)
        {
            return self.Observe(
                s => s.Success(onCompleted),
                e => e.Catch(x =>
                                 {
                                     // The callback runs on both outcomes; on failure the
                                     // exception is rethrown afterwards rather than swallowed.
                                     onCompleted();
                                     throw x;
                                 }));

        }

        public static Promise<TResult> OnSuccess<TResult>(this Promise<TResult> self, Action<TResult> observingSuccessHandler)
        {
            // The null second argument means only the success path gets the observer.
            return self.Chain(
                s => s.Success(r =>
                                   {
                                       observingSuccessHandler(r);
                                       // Returns its input so the chained promise carries the
                                       // value through unchanged, e.g. 5 in gives 5 out.
                                       return r;
                                   }),
                null);
        }

        public static Promise OnSuccess(this Promise self, Action observingSuccessHandler)
        {
            return self.Observe(s => s.Success(observingSuccessHandler));
        }

        public static Promise<TResult> ObserveException<TResult>(this Promise<TResult> self, Action<Exception> observingExceptionHandler)
        {
            return self.Chain(x => x.ExceptionHandler(ex =>
                                                          {
                                                              observingExceptionHandler(ex);
                                                              throw ex;
                                                          }));
        }

        public static Promise HandleException<TResult>(this Promise<TResult> self, Action<Exception> observingExceptionHandler)
        {
            return self.Observe(e => e.Catch(observingExceptionHandler));
        }

        public static Promise HandleException<TResult, TException>(this Promise<TResult> self, Action<TException> exceptionHandler) where TException : Exception
        {
            return self.Observe(h => h.Catch(ex =>
                                             {
                                                 // Exceptions not of TException are rethrown: with
                                                 // TException = IOException, a FileNotFoundException
                                                 // (derived from IOException) reaches the handler
                                                 // while an ArgumentException passes through.
                                                 var asTyped = ex as TException;
                                                 if (asTyped != null)
                                                 {
                                                     exceptionHandler(asTyped);
                                                     return;
                                                 }
                                                 throw ex;
                                             }));
        }

        public static Promise HandleException(this Promise self, Action<Exception> observingExceptionHandler)
        {
            return self.Observe(e => e.Catch(observingExceptionHandler));
        }

		public static Promise<TResult> Then<TResult>(this Promise self, Func<Promise<TResult>> deferredTransformingSuccessHandler)
        {
            return self.Transform<TResult>(s => s.Deferred(deferredTransformingSuccessHandler));
        }

        public static Promise<TResult> Transform<TResult>(this Promise self, Action<PromiseCompletionSource<TResult>> deferredTransformingSuccessHandler)
        {
            // The target source comes from the receiver's factory, so the returned promise shares
            // that factory.
            var source = self.Factory.CreateSource<TResult>();
            self.Observe(
                s => s.Success(() => deferredTransformingSuccessHandler(source)),
                e => e.Catch(x => source.SetException(x)));
            return source.Promise;
        }

        public static Promise<TTarget> Transform<TSource, TTarget>(this Promise<TSource> self, Func<TSource, TTarget> transformer)
        {
            return self.Transform<TTarget>(h => h.Success(transformer));
        }

        public static Promise<TTarget> Transform<TTarget>(this Promise self, Func<TTarget> transformer)
        {
            return self.Transform<TTarget>(h => h.Success(transformer));
        }

                
        public static void ThrowErrors(this Promise self)
        {
            self.Observe(ex => ex.Throw());
        }


        #region Conversion from new API to deprecated API

        public static Dalvevio.Core.Compatibility.Promises.IPromise<T> ToLegacy<T>(this Promise<T> self)
        {
            // Created with throwUnhandledError false, so setting an exception on it does not throw
            // PromiseHasError when it has no OnError callback yet.
            var result = new Dalvevio.Core.Compatibility.Promises.Promise<T>(false);

            self.OnSuccess(v => result.Set(v));
            	self.HandleException(x => result.Set(x));
            return result;
        }

        public static Dalvevio.Core.Compatibility.Promises.IPromise<Nothing> ToNothing(this Promise self)
        {
            // Maps completion to a Nothing instance so a valueless promise can be expressed as a
            // legacy IPromise<Nothing>.
            return self.Transform(() => new Nothing()).ToLegacy();
        }

        #endregion

    }
}
