using System;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Utilities
{
    /// <summary>
    /// A class that waits for multiple callbacks to Finish. 
    /// When e.g. several Coroutines have to Finished before calling a final callback the number of called Coroutines can be Counted
    /// by this class. After the Dispose(WaitForMultipleCallbacks finishing) is called the last callback for the last finished Coroutine 
    /// will call the final callback.
    /// </summary>
    public class WaitForMultipleCallbacks : IDisposable
    {
        /// <summary>
        /// Cleared to null after it runs once, so a later Dispose or callback reaching the final
        /// check logs an error instead of running it twice.
        /// </summary>
        private Action mFinalCallback;
        /// <summary>
        /// Count of handed-out callbacks not yet called; it is never checked against going below
        /// zero.
        /// </summary>
        private int mRemainingCallbacks;
        /// <summary>
        /// Stays false until Dispose, so callbacks that all finish early cannot fire the final
        /// callback before registration is over.
        /// </summary>
        private bool mFinalCallbackAllowed;

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitForMultipleCallbacks"/> class.
        /// </summary>
        /// <param name="finalCallback">The final callback.</param>
        public WaitForMultipleCallbacks(Action finalCallback)
        {
            mFinalCallback = finalCallback;
        }

        /// <summary>
        /// Finishing is called by using the this class, to signalize, that no more callbacks are registered.
        /// By calling the dispose the final callback is called, iff all registered callbacks are called. 
        /// </summary>
        public void Dispose()
        {
            // Set before the check so that, with zero registered callbacks, Dispose itself runs
            // the final callback at once.
            mFinalCallbackAllowed = true;
            CallFinalCallback();
        }

        /// <summary>
        /// This method has to be called when a new callback is registered at this instance-
        /// </summary>
        /// <returns>A method that can be used as a callback.</returns>
        public Action FinishCallback()
        {
            // Must be called before the returned callback can run, or the count may reach zero too
            // early.
            mRemainingCallbacks++;
            return CallbackCall;
        }

        /// <summary>
        /// The method that is called for every callback. It counts steps needed before to call the final callback.
        /// </summary>
        private void CallbackCall()
        {
            // Example: two callbacks registered and Dispose done; the first call leaves 1 and
            // returns, the second leaves 0 and fires the final callback.
            mRemainingCallbacks--;
            CallFinalCallback();
        }

        /// <summary>
        /// Calls the final callback if all registered callbacks have been called and no more callbacks will be registered.
        /// </summary>
        private void CallFinalCallback()
        {
            if (!mFinalCallbackAllowed || mRemainingCallbacks > 0)
            {
                return;
            }

            // A null final callback, whether passed in or cleared after running, ends here with an
            // error log.
            if (mFinalCallback == null)
            {
                Logger.Default.Error("Callback called to often.");
                return;
            }

			mFinalCallback ();
            // Cleared after the call, so the final callback runs at most once.
            mFinalCallback = null;
        }
    }
}
