/*
 * Completes its promise at most once, with a result or an exception, and posts any handlers
 * already attached to the synchronization context of the factory it was built with.
 */
using System;
using Dalvevio.Core.Compatibility.Threading;

namespace Dalvevio.Core.Compatibility.NewPromises
{
	public sealed class PromiseCompletionSource<TResult>
	{
		private readonly ISynchronizationContext mSynchronizationContext;

		public Promise<TResult> Promise { get; private set; }

		internal PromiseCompletionSource()
			: this( PromiseFactory.Current )
		{
		}

		internal PromiseCompletionSource( PromiseFactory promiseFactory )
		{
			mSynchronizationContext = promiseFactory.SynchronizationContext;
			Promise = new Promise<TResult> { Factory = promiseFactory };
		}

		public void SetResult( TResult result )
		{
			// A second completion of either kind throws, and the message reports the earlier
			// exception or result.
			CompletionGuard("result");
			
			// Marking the promise completed first makes handlers attached afterwards run at once
			// instead of being queued.
			Promise.IsCompleted = true;
			Promise.InternalResult = result;

			if (Promise.SuccessHandler != null)
				mSynchronizationContext.Post( Promise.SuccessHandler );
		}

		public void SetException( Exception exception )
		{
			CompletionGuard("exception");

			Promise.IsCompleted = true;
			Promise.InternalException =  exception;

			// Wrapped in a lambda because Post takes a parameterless action, as the success path
			// shows.
			if (Promise.ExceptionHandler != null)
				mSynchronizationContext.Post( () => Promise.ExceptionHandler(exception) );
		}

		private void CompletionGuard(string context)
		{
			if (!Promise.IsCompleted)
				return;
			if (Promise.Exception != null)
				throw new InvalidOperationException($"Cannot set {context}: Promise already failed with {Promise.Exception.GetType()} \"{Promise.Exception.Message}\".");

			throw new InvalidOperationException($"Cannot set {context}: Promise already finished with result \"{Promise.Result}\".");
		}

	    internal void UnwrapPromise( Promise<TResult> deferredPromise )
	    {
	        // Copies the outcome of deferredPromise into this source once it settles: success goes
	        // to SetResult and failure to SetException.
	        deferredPromise.Observe( s => s.Success( SetResult ), x => x.Catch( SetException ) );
	    }
	}
}
