/*
 * Waits until all given panels have raised OnHidden after a Start, then starts the follow-up
 * animations in the direction passed to Start. It subscribes in the constructor rather than in
 * Initialize. It counts events, not distinct panels, so one panel hiding twice counts twice.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
    public class WaitForHiddenAnimator : AChainAnimator, IAnimationBinding
    {
        private readonly IUserInterfaceBase[] mUis;
        private bool mShouldWaitForHidden;
        private AnimationDirection mAnimationDirection;
        /// <summary>
        /// Counts OnHidden events since the last Start. Example: with 3 panels, follow-ups fire on
        /// the third event and the count returns to 0.
        /// </summary>
        private int mPanelHidden;

        public WaitForHiddenAnimator(IUpdateDispatcher updateDispatcher, params IUserInterfaceBase[] uis) : base(updateDispatcher)
        {
            mUis = uis;
            foreach (var ui in mUis)
                ui.OnHidden += OnHidden;
        }

        public override void Dispose()
        {
            foreach (var ui in mUis)
                ui.OnHidden -= OnHidden;
            base.Dispose();
        }

        /// <summary>
        /// Events arriving before Start or after Stop are ignored. With an empty array there are no
        /// subscriptions, so follow-ups never fire.
        /// </summary>
        private void OnHidden()
        {
            if (mShouldWaitForHidden)
            {
                mPanelHidden++;
                if (mPanelHidden == mUis.Length)
                {
                    StartFollowUps(mAnimationDirection);
                    mPanelHidden = 0;
                    mShouldWaitForHidden = false;
                }
            }
        }

        /// <summary>
        /// Resets the count so that hides from before this call do not count.
        /// </summary>
        public void Start(AnimationDirection direction)
        {
            mShouldWaitForHidden = true;
            mPanelHidden = 0;
            mAnimationDirection = direction;
        }

        public void Stop()
        {
            mShouldWaitForHidden = false;
        }
    }
}
