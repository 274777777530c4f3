/*
 * Wraps a promise-returning operation in an observable state machine. State moves from Initial to
 * Working on Start, then to Success or Error when the promise resolves or fails, and Reset brings
 * Success or Error back to Initial. Any other transition throws InvalidOperationException, with a
 * message naming the delegate's target, its method and the current state. Observers follow
 * progress through State rather than through the promise.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public class AsynchronousOperation<T> : IAsynchronousOperation
    {
        private readonly Func<IPromise<T>> mOperation;

        /// <summary>
        /// Starts in Initial, so a new operation can be started right away.
        /// </summary>
        private readonly Dalvevio.Unity.NGUI.DataBinding.IObservableVariable<AsynchronousOperationState>
            mState = new ObservableAsynchronousOperationState(AsynchronousOperationState.Initial);

        public AsynchronousOperation(Func<IPromise<T>> operation)
        {
            this.mOperation = operation;
        }

        #region IAsynchronousOperation implementation

        public Dalvevio.Unity.NGUI.DataBinding.IObservableValue<AsynchronousOperationState> State
        {
            get
            {
                return mState;
            }
        }

        public void Start()
        {
            // Start is only valid from Initial: a second Start before Reset sees Working, Success
            // or Error and throws.
            if (mState.Value != AsynchronousOperationState.Initial)
                throw new InvalidOperationException(string.Format(
                    "Cannot execute {0}.{1}(): Current state is {2}",
                    mOperation.Target, mOperation.Method, mState.Value
                ));

            // Set before the operation runs, so the Success or Error written by the promise
            // callbacks comes after Working and replaces it.
            mState.Value = AsynchronousOperationState.Working;
            mOperation()
                .Then(p => mState.Value = AsynchronousOperationState.Success)
                .OnError(p => mState.Value = AsynchronousOperationState.Error);
        }

        public void Reset()
        {
            switch (mState.Value)
            {
                case AsynchronousOperationState.Success:
                case AsynchronousOperationState.Error:
                    mState.Value = AsynchronousOperationState.Initial;
                    break;
                // Reset from Initial or Working throws, so an operation still running cannot be
                // reset.
                default:
                    throw new InvalidOperationException(string.Format(
                        "Cannot reset operation {0}.{1}(): Current state is {2}",
                        mOperation.Target, mOperation.Method, mState.Value
                    ));
            }
        }

        #endregion
    }
}
