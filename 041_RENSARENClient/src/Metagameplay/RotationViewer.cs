/*
 * Plays a sequence of rotation scenes, one per queued view-model item, once the rotation view
 * model reports that it is ready. ShowNext shows every leaving item before any joining item. Each
 * scene calls ShowNext again when it is hidden, so the queues drain one scene at a time. When both
 * queues are empty, ShowNext signals the owner through the finished callback and then runs the
 * caller's onClosed.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.RotationJoinScene;
using RENSAREN.Client.Interfaces.UserInterface.RotationLeaveScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.Metagameplay
{
    public class RotationViewer : IRotationViewer
    {
        private readonly IUserInterfaceElementFactory mUiFactory;
        private readonly IRotationViewerViewModel mRotationViewerViewModel;
        private readonly Queue<IObservableValue<IContentViewModel>> mLeaveContentViewModels;
        private readonly Queue<IObservableValue<IContentViewModel>> mJoinContentViewModels;
        private readonly Action<IRotationViewer> mOnFinishedCallback;
        private readonly IBalanceViewModels mBalanceViewModels;
        private readonly IUIContext mUiContext;

        public  RotationViewer(
            Action<IRotationViewer> onFinishedCallback,
            IUserInterfaceElementFactory uiFactory,
            IRotationViewerViewModel rotationViewerViewModel,
            IBalanceViewModels balanceViewModels,
            IUIContext uiContext)
        {
            mBalanceViewModels = balanceViewModels;
            mUiContext = uiContext;
            mOnFinishedCallback = onFinishedCallback;
            mRotationViewerViewModel = rotationViewerViewModel;
            mUiFactory = uiFactory;
        }

        public void ShowNext(Action onClosed)
        {
            // All work waits on the readiness promise, so nothing is dequeued or shown until
            // IsReady resolves.
            mRotationViewerViewModel.IsReady().Then(p =>
            {
                if (mRotationViewerViewModel.LeavingRotationItemViewModels.Count != 0)
                {
                    var rotationLeaveScene = mUiFactory.CreateRotationLeaveScene();
                    // Dequeue removes the item before the scene shows, so the next call sees the
                    // following item. The scene's own Hide is given to it as its close action.
                    rotationLeaveScene.SetData(mRotationViewerViewModel.LeavingRotationItemViewModels.Dequeue(), rotationLeaveScene.Hide, mBalanceViewModels, mUiContext);
                    rotationLeaveScene.DisposeOnHide();

                    // The handler is subscribed before Show. For example, two leaving items and
                    // one joining item give leave, leave, join, then finish.
                    rotationLeaveScene.Hidden += () => ShowNext(onClosed);

                    rotationLeaveScene.Show();
                }
                else if (mRotationViewerViewModel.JoiningRotationItemViewModels.Count != 0)
                {
                    var rotationJoinScene = mUiFactory.CreateRotationJoinScene();
                    rotationJoinScene.SetData(mRotationViewerViewModel.JoiningRotationItemViewModels.Dequeue(), rotationJoinScene.Hide, mUiContext);
                    rotationJoinScene.DisposeOnHide();

                    rotationJoinScene.Hidden += () => ShowNext(onClosed);

                    rotationJoinScene.Show();
                }
                else
                {
                    // The finished callback runs first, then onClosed.
                    mOnFinishedCallback(this);
                    onClosed();
                }
            });
        }

        public void Dispose()
        {
            // Only the view model is disposed here; each scene was set to dispose itself on hide.
            mRotationViewerViewModel.Dispose();
        }
    }
}
