/*
 * Visualization step that shows a platform error notification, finishes when the user confirms or
 * cancels, and then forwards that choice to the caller's actions.
 */
using System;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace RENSAREN.Client.Visualization
{
    public class PlatformErrorVisualization : AVisualizationItem
    {
        private readonly PlatformError mError;
        private readonly IPlatform mPlatform;
        private readonly Action mConfirm;
        private readonly Action mCancel;
        private Action mFinishCallback;

        public override bool IsAllowedToTimeout()
        {
            return true;
        }

        public PlatformErrorVisualization(IPlatform platform, PlatformError error, Action confirm, Action cancel = null)
        {
            mPlatform = platform;
            mError = error;
            mConfirm = confirm;
            mCancel = cancel;
        }

        public override void Execute()
        {
            // The finish callback is fetched at execution time and stored, so either button
            // handler can signal completion before running the caller's action.
            mFinishCallback = GetFinishCallback();
            // A cancel option is offered only when a cancel action was supplied.
            var cancelAction = mCancel != null ? new Action(Cancel) : null;
            mPlatform.ShowNotification(mError, Confirm, cancelAction);
        }

        private void Confirm()
        {
            mFinishCallback();
            mConfirm?.Invoke();
        }

        private void Cancel()
        {
            mFinishCallback();
            mCancel?.Invoke();
        }
    }
}
