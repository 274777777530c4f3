/*
 * Animates the camera's ground position to the center of given bounds using a two-keyframe
 * animation. MoveTo either tells the observer at once that the target is reached, or sets up and
 * plays the animation. Update advances the animation while the module lock is open. Reaching the
 * target keyframe, Cancel, Dispose or a later MoveTo that needs animating clears the animation and
 * notifies the waiting observer once.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.KeyframeAnimation;
using RENSAREN.UnityCommons.KeyframeAnimation.Animators;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    public class MoveToTargetModule : IMoveToTargetModule, ICameraControllerModule
    {
        #region Fields

        private readonly IAnimationManager mAnimationManager;
        private readonly IModuleLock mModuleLock;
        private Vector2Animator mAnimator;
        private readonly IUnityCameraController mCameraController;
        private IKeyframe mTargetKeyFrame;
        /// <summary>
        /// Observer of the running move; it is set only while an animation is pending and cleared
        /// once it has been notified.
        /// </summary>
        private ICameraModuleObserver mModuleObserver;
        public bool Enabled { get; set; }

        #endregion Fields

        #region Constructors

        public MoveToTargetModule(IUnityCameraController cameraController, IAnimationManager animationManager, IModuleLock moduleLock)
        {
            mCameraController = cameraController;
            mAnimationManager = animationManager;
            mModuleLock = moduleLock;
            mAnimationManager.OnKeyframeReached += HandleKeyframeReached;
            Enabled = true;
        }

        #endregion Constructors

        #region Methods

        public void MoveTo(ICameraModuleObserver moduleObserver, Bounds bounds, IEasingFunction easingFunction, float duration)
        {
            var targetPosition = bounds.center.ToVector2D();
            // No animation is needed when the center already equals the ground position, the
            // bounds are already visible, or the module is disabled.
            if (targetPosition == mCameraController.GroundPosition || mCameraController.IsVisibleByCamera(bounds) || !Enabled)
            {
                moduleObserver.OnTargetPositionReached();
                return;
            }
            // Cancelling before the lock check ends any earlier move, so its observer is notified
            // even when this call then returns without animating.
            CancelCurrentAnimation();
            if (!mModuleLock.Unlocked)
            {
                moduleObserver.OnTargetPositionReached();
                return;
            }
            mModuleObserver = moduleObserver;
            SetupAnimation(targetPosition, easingFunction, duration);
            mAnimationManager.Play();
        }

        public float? Update(float t)
        {
            if (!CheckLock(t)) return null;
            mAnimationManager.Update(t);
            // Returns 0 while the animation plays, and null once it has stopped or while the lock
            // is closed.
            return mAnimationManager.IsPlaying? 0f : null;
        }

        public void Cancel(float t)
        {
            mModuleLock.Lock(t);
            CancelCurrentAnimation();
        }

        private bool CheckLock(float t)
        {
            mModuleLock.Unlock();
            mModuleLock.Update(t);
            return mModuleLock.Unlocked;
        }

        private IKeyframe CreateKeyframe(Vector2D position, IEasingFunction easingFunction)
        {
            var targetKeyFrame = new RENSAREN.UnityCommons.KeyframeAnimation.Keyframe();
            targetKeyFrame.Add(mAnimator, position, easingFunction);
            return targetKeyFrame;
        }

        private void SetupAnimation(Vector2D position, IEasingFunction easingFunction, float duration)
        {
            // The animator receives absolute positions and turns each into a relative Move from
            // the current ground position. It must exist before CreateKeyframe runs, because the
            // keyframes are bound to it.
            mAnimator = new Vector2Animator(p => mCameraController.Move(p - mCameraController.GroundPosition));
            mTargetKeyFrame = CreateKeyframe(position, easingFunction);
            mAnimationManager.AddKeyframe(0, CreateKeyframe(mCameraController.GroundPosition, easingFunction));
            // Keyframe times are in milliseconds; a duration of 1.5 gives 1500, and the cast drops
            // any fraction of a millisecond.
            mAnimationManager.AddKeyframe((int)(duration*1000f), mTargetKeyFrame);
        }

        private void CancelCurrentAnimation()
        {
            mAnimationManager.ClearKeys();
            mAnimationManager.Reset();
            mTargetKeyFrame = null;
            // The observer is cleared after notifying, so a later cancel cannot notify it a second
            // time.
            if (mModuleObserver == null) return;
            mModuleObserver.OnTargetPositionReached();
            mModuleObserver = null;
        }

        private void HandleKeyframeReached(object sender, KeyframeReachedEventArgs e)
        {
            // Compares references, so reaching the start keyframe is ignored and only the target
            // keyframe ends the move.
            if (e.Keyframe == mTargetKeyFrame) CancelCurrentAnimation();
        }

        public void Dispose()
        {
            CancelCurrentAnimation();
            mAnimationManager.OnKeyframeReached -= HandleKeyframeReached;
        }

        #endregion Methods
    }
}
