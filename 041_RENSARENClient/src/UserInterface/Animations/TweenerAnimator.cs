/*
 * Plays a tweener, fetched anew through mGetTween on each Start, and chains to follow-up
 * animations when it finishes. A fixed direction given at construction overrides the one passed to
 * Start. Stop only clears mStarted, so the tween keeps running, but its finish no longer triggers
 * follow-ups. Dispose detaches from the last fetched tween and stops it.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
    public class TweenerAnimator : AChainAnimator, IAnimationBinding
    {
        private readonly Func<ILogicTweener> mGetTween;
        /// <summary>
        /// When null, the direction passed to Start is used.
        /// </summary>
        private readonly AnimationDirection? mDesiredDirection;
        private AnimationDirection mDirection;
        private bool mStarted;
        private ILogicTweener mTween;

        public override void Dispose()
        {
            if (mTween != null)
            {
                mTween.Finished -= OnFinished;
                mTween.Stop();
                mTween = null;
            }

            base.Dispose();
        }

        public TweenerAnimator(Func<ILogicTweener> getTween, IUpdateDispatcher updateDispatcher, AnimationDirection? desiredDirection) : base(updateDispatcher)
        {
            mGetTween = getTween;
            mDesiredDirection = desiredDirection;
        }

        /// <summary>
        /// Ignores finishes after Stop. It passes the stored direction on to the follow-ups, then
        /// clears the started flag.
        /// </summary>
        private void OnFinished()
        {
            if (!mStarted)
                return;
            StartFollowUps(mDirection);
            mStarted = false;
        }

        public void Start(AnimationDirection direction)
        {
            mStarted = true;
            // Example: with mDesiredDirection Backward, Start(Forward) stores Backward, so Play
            // receives false.
            mDirection = mDesiredDirection ?? direction;
            mTween = mGetTween();
            mTween.Finished += OnFinished;
            // Play gets true only for Forward; any other direction plays the tween in reverse.
            mTween.Play(mDirection == AnimationDirection.Forward);
        }

        public void Stop()
        {
            mStarted = false;
        }
    }
}
