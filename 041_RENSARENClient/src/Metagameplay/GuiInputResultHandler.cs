/*
 * Routes GUI input outcomes to callbacks. GuiInputResultHandler forwards each of its three
 * notifications to the delegate given to its constructor. NullGuiInputResultHandler accepts the
 * same notifications and ignores them.
 */
using System;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
    public class GuiInputResultHandler : IGuiInputResultHandler
    {
        private readonly Action mActionStarted;

        private readonly Action mSuccessCallback;

        private readonly Action<string> mFailureCallback;

        /// <summary>
        /// No delegate is checked for null here. A null callback only fails, with a
        /// NullReferenceException, when its notification is invoked.
        /// </summary>
        public GuiInputResultHandler(Action successCallback, Action<string> failureCallback, Action actionStarted)
        {
            mSuccessCallback = successCallback;
            mFailureCallback = failureCallback;
            mActionStarted = actionStarted;
        }

        #region IGuiInputResultHandler implementation

        public void OnSuccessful()
        {
            mSuccessCallback.Invoke();
        }

        public void OnFailure(string errorMessage)
        {
            mFailureCallback.Invoke(errorMessage);
        }

        public void OnActionStarted()
        {
            mActionStarted.Invoke();
        }

        #endregion
    }

    /// <summary>
    /// Serves where a handler is required but no reaction is wanted, because every method body is
    /// empty.
    /// </summary>
    public class NullGuiInputResultHandler : IGuiInputResultHandler
    {
        #region IGuiInputResultHandler Members

        public void OnSuccessful()
        {
        }

        public void OnFailure(string errorMessage)
        {
        }

        public void OnActionStarted()
        {
        }

        #endregion
    }
}
