/*
 * Legacy single-assignment promise: Set(value) or Set(exception) completes it once, then runs the
 * success actions or the single error callback, then the finish actions. Then runs its action at
 * once when already successful and otherwise queues it; OnError takes one callback and fires it
 * immediately if the promise has already failed. A failure with no error callback throws
 * PromiseHasError out of Set when the promise was built to throw unhandled errors. Reading Value
 * or Error before completion throws PromiseNotFinished.
 */
using System;
using System.Runtime.CompilerServices;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.Core.Compatibility.Promises
{
    public sealed class Promise<TValue> : IPromise<TValue>
    {
        private Action<IPromise<TValue>> mErrorCallback;

        /// <summary>
        /// Internal so forwarding helpers can give derived promises the same unhandled-error
        /// behaviour.
        /// </summary>
        internal readonly bool mThrowUnhandledError;
        private TValue mValue;
        private Action mThenActions;
        private Exception mError;
        private Action mOnDidFinishAction = () => { };

        public Promise(bool throwUnhandledError)
        {
            mThrowUnhandledError = throwUnhandledError;
        }

        public Promise()
                : this(true)
        {
        }

        public Promise<TValue> Set(TValue value)
        {
            if (HasFinished)
            {
                // A second Set of either kind throws; the message reports the value or error
                // already stored.
                throw new PromiseAlreadySet(mValue, mError);
            }

            Value = value;
            HasFinished = true;
            // Success actions run before finish actions, so they have returned by the time finish
            // actions run.
            DispatchThenActions();
            DispatchOnFinishAction();
            return this;
        }

        private void DispatchThenActions()
        {
            if (mThenActions != null)
            {
                mThenActions();
            }
        }

        public Promise<TValue> Set(Exception error)
        {
            if (HasFinished)
            {
                throw new PromiseAlreadySet(mValue, mError);
            }

            Error = error;
            HasFinished = true;
            DispatchErrorCallback();
            DispatchOnFinishAction();
            // Runs last, after the error callback and finish actions, so the PromiseHasError
            // thrown to the caller of Set does not skip them.
            ThrowErrorIfNecessary(error);
            return this;
        }

        private void ThrowErrorIfNecessary(Exception error)
        {
            if (HasFinished && Error != null && mErrorCallback == null && mThrowUnhandledError)
            {
                throw new PromiseHasError(error);
            }
        }

        private void DispatchErrorCallback()
        {
            if (HasFinished && Error != null &&
                mErrorCallback != null)
            {
                mErrorCallback(this);
            }
        }

        private void DispatchOnFinishAction()
        {

            if (mOnDidFinishAction != null)
            {
                mOnDidFinishAction();
            }
        }

        public TValue Value
        {
            get
            {
                if (!HasFinished)
                {
                    throw new PromiseNotFinished();
                }

                if (Error != null)
                {
                    // A failed promise throws on Value with the original error as inner exception.
                    throw new PromiseHasError(Error);
                }

                return mValue;
            }
            private set { mValue = value; }
        }

        public bool HasFinished { get; private set; }

        public Exception Error
        {
            get
            {
                if (!HasFinished)
                {
                    throw new PromiseNotFinished();
                }
                return mError;
            }

            private set { mError = value; }
        }

        public IPromise<TValue> Then(Action<IPromise<TValue>> action)
        {
            if (HasFinished && Error == null)
            {
                action(this);
            }
            else
            {
                AddThenAction(() => Call(action));
            }
            return this;
        }

        private void AddThenAction(Action action)
        {
            mThenActions += action;
        }

        private void Call(Action<IPromise<TValue>> action)
        {
            action(this);
        }

        public void OnError(Action<IPromise<TValue>> action)
        {
            // Only one error callback is allowed; a second registration throws
            // PromiseOnErrorSetTwice.
            if (mErrorCallback != null)
            {
                throw new PromiseOnErrorSetTwice();
            }

            mErrorCallback = action;
            // Fires immediately if the promise already failed, so a callback registered late still
            // sees the error.
            DispatchErrorCallback();
        }

        /// <summary>
        /// Adds to the finish actions, which run after either outcome, so each waiter that wraps
        /// this promise is signalled. Synchronized, as waiters add theirs from their own threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void SetOnFinishAction(Action action)
        {
            mOnDidFinishAction += action;
        }
    }
}
