/*
 * Extension methods that build one promise from another: each creates a new Promise, registers
 * success and error callbacks on the source that settle it, and returns it at once. Chain runs one
 * asynchronous step per element of a sequence, strictly one after another.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Promises {

	public static class PromiseUtils {
		public static IPromise<TResult> ContinueWith<TArg, TResult>(this IPromise<TArg> that, Func<TArg, TResult> onFinished) {
			var promise = that.CreateChainPromiseWithCorrectUnhandledErrorFlagSet<TArg, TResult>();
			// An error on the source skips onFinished and passes the same exception object on to
			// the returned promise.
			that.Then(p => promise.Set(onFinished(p.Value)));
			that.OnError(p => promise.Set(p.Error));
			return promise;
		}

		public static IPromise<TResult> Then<T1, TResult>(this IPromise<T1> first, Func<T1, IPromise<TResult>> then) {
			Promise<TResult> resultPromise = first.CreateChainPromiseWithCorrectUnhandledErrorFlagSet<T1, TResult>();
			// The promise produced by then is forwarded into resultPromise, so the caller gets one
			// promise covering both steps.
			first
				.Then(p1 => then(p1.Value).ForwardTo(resultPromise))
				.OnError(p => resultPromise.Set(p.Error));
			return resultPromise;
		}

		/// <summary>
		/// The new promise inherits the source's unhandled-error flag when the source is a concrete
		/// Promise; any other IPromise implementation yields true.
		/// </summary>
		private static Promise<TResult> CreateChainPromiseWithCorrectUnhandledErrorFlagSet<T1, TResult>(this IPromise<T1> first) {
			var firstAsInternal = first as Promise<T1>;
			bool throwUnhandledError = (firstAsInternal == null) || firstAsInternal.mThrowUnhandledError;
			return new Promise<TResult>(throwUnhandledError);
		}

		public static IPromise<Nothing> ForwardToNothing<T1>(this IPromise<T1> first, Action<T1> then) {
			var targetPromise = first.CreateChainPromiseWithCorrectUnhandledErrorFlagSet<T1, Nothing>();
			first
				.Then(p => {
						// An exception thrown by the action is caught and turned into an error on
						// the target promise rather than escaping the callback.
						try {
							then(p.Value);
							targetPromise.Set(new Nothing());
						} catch(Exception e) {
							targetPromise.Set(e);
						}
				})
				.OnError(p => targetPromise.Set(p.Error));
			return targetPromise;
		}
		
		public static void Chain<TData, TResult>(this IEnumerable<TData> entries, Func<TData, IPromise<TResult>> execute) 
			where TData : class
			where TResult : class
		{
			// The enumerator is shared by every callback, so each step advances the same position.
			IEnumerator<TData> enumerator = entries.GetEnumerator();
			CallNextInChain(enumerator, execute);
		}
		
		private static void CallNextInChain<TData, TResult>(IEnumerator<TData> enumerator, Func<TData, IPromise<TResult>> execute)
			where TData : class
			where TResult : class
		{
			// The next element starts only after the previous promise finishes, and an error
			// advances just like success, so failures never stop the chain; an empty sequence does
			// nothing.
			if(enumerator.MoveNext()) execute(enumerator.Current)
				.Then(p => CallNextInChain(enumerator, execute))
				.OnError(p => CallNextInChain(enumerator, execute));
		}
	}
}
