/*
 * Runs a promise's producing operation on a thread-pool thread and hands the result or exception
 * back to the wrapped Promise through the synchronization context's Post, so the inner promise is
 * settled on that context rather than on the worker thread. Reads and callback registration pass
 * straight through to the inner promise. The constructor hooks the inner promise's finish action
 * to an auto-reset event, and Wait blocks on that event.
 */
using System;
using System.Threading;
using Dalvevio.Core.Compatibility.Threading;

namespace Dalvevio.Core.Compatibility.Promises {

	public class MultiThreadedPromiseDecorator<T> : IPromise<T> {
		private readonly Promise<T> mInnerPromise;
		private readonly ISynchronizationContext mSynchronizationContext;
		private readonly AutoResetEvent mAutoResetEvent = new AutoResetEvent(false);

		public MultiThreadedPromiseDecorator(Promise<T> innerPromise, ISynchronizationContext synchronizationContext) {
			mSynchronizationContext = synchronizationContext;
			mInnerPromise = innerPromise;
			// Registered here so that every later settlement of the inner promise signals the
			// event that Wait blocks on.
			mInnerPromise.SetOnFinishAction(() => mAutoResetEvent.Set());
		}

		public bool ValidateSynchronizationContext(ISynchronizationContext synchronizationContext) {
			return synchronizationContext.Equals(mSynchronizationContext);
		}

		#region IPromise implementation

		public T Value {
			get {
				return mInnerPromise.Value;
			}
		}

		public bool HasFinished {
			get {
				return mInnerPromise.HasFinished;
			}
		}

		public Exception Error {
			get {
				return mInnerPromise.Error;
			}
		}

		public IPromise<T> Then(Action<IPromise<T>> action) {
			return mInnerPromise.Then(action);
		}

		public void OnError(Action<IPromise<T>> action) {
			mInnerPromise.OnError(action);
		}

		public void Set(Func<T> operation) {
			// Returns at once; the operation runs later on a pool thread, so HasFinished stays
			// false until the posted Set has run on the context.
			ThreadPool.QueueUserWorkItem(_ => Worker(operation));
		}

		private void Worker(Func<T> operation) {
			try {
				T value = operation();
				// The value is computed on the pool thread but only stored inside the posted
				// callback, so continuations registered on the inner promise run on the
				// synchronization context.
				mSynchronizationContext.Post(() => mInnerPromise.Set(value));
			} catch(Exception e) {
				mSynchronizationContext.Post(() => mInnerPromise.Set(e));
			}
		}

		/// <summary>
		/// An already finished promise returns true without touching the event; otherwise the
		/// result is false on timeout, and true only if the promise has finished after the wake-up.
		/// </summary>
		public bool Wait(TimeSpan timeout) {
			if(HasFinished) {
				return true;
			} else {
				bool signal = mAutoResetEvent.WaitOne(timeout);
				return signal && HasFinished;
			}
		}

		#endregion
	}
}
