/*
 * Moves a character along a spline built from path positions. MovePath resets the spline, sets
 * animator speed parameters, adds the points, reads the movement speed and starts moving; Update
 * then advances the spline each frame with a short ease-in, pushes position and facing to the
 * character controller, and stops at the end. ResumeMove continues after the spline pauses at a
 * point.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    [UsedImplicitly]
    public class MoveTransform
    {
        private readonly CharacterController mUnityCharacterController;
        /// <summary>
        /// Stops at each point until ResumeMove; the path is rebuilt from scratch on every MovePath
        /// call.
        /// </summary>
        private readonly BSpline<IntVector2D> mPath = new BSpline<IntVector2D>(suspendOnPointReached: true);

        /// <summary>
        /// Distance per second along the spline, read once per MovePath call.
        /// </summary>
        private float mMovementSpeed;
        /// <summary>
        /// Last sampled position, used to derive the facing direction.
        /// </summary>
        private Vector3 mPreviousPosition;
        /// <summary>
        /// True from a MovePath that found path left until the spline end is reached; a pause at a
        /// point does not clear it.
        /// </summary>
        private bool mStarted;
        private float mMovementStartTime;
        private const float SPEED_UP_TIME = 0.1f;

        public MoveTransform(CharacterController characterController)
        {
            this.mUnityCharacterController = characterController;
        }

        public void Update()
        {
            if (!mStarted)
            {
                return;
            }

            float speedUpProgress = 1.0f;
            // Ease-in: 0.05 s after start the speed is at 50%, after 0.1 s at full speed. The
            // floor of 0.05 keeps the first frame, where the progress is 0, from stalling.
            float mSpeedUpDeltaTime = Time.time - mMovementStartTime;

            if (mSpeedUpDeltaTime <= SPEED_UP_TIME)
            {
                speedUpProgress = mSpeedUpDeltaTime / SPEED_UP_TIME;
            }

            speedUpProgress = Mathf.Max(speedUpProgress, 0.05f);
            
            if (!mPath.EndOfSplineReached())
            {
                // Distance this frame; example: speed 4, frame time 0.02 s, full progress gives
                // 0.08 units.
                var nextPosition = mPath.MoveOnSpline(Time.deltaTime * mMovementSpeed * speedUpProgress);

                var direction = nextPosition - mPreviousPosition;
                mUnityCharacterController.SetPosition(mPath.GetCurrentData(), nextPosition);
                        
                // An unchanged position, such as while the spline waits at a point for ResumeMove,
                // gives a zero direction, so facing is kept.
                if (direction != Vector3.zero)
                {
                    mUnityCharacterController.ForwardDirection = direction;
                }

                mPreviousPosition = nextPosition;

                // Speed is set to 0.05 here rather than zero.
                if (mPath.EndOfSplineReached())
                {
                    mStarted = false;
                    mUnityCharacterController.Set(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters.AnimatorParameters.Speed, 0.05f);
                }
            }
        }

        public void ResumeMove()
        {
            mPath.Resume();
        }
        

        public void MovePath(ILocomotionParameters locomotionParameters, IList<CharacterPathPosition> positions)
        {
            // Any running path is dropped, so a new call replaces the old route instead of
            // appending to it.
            mPath.Reset();

            // Speed parameters are set only for more than one point. Otherwise only
            // SpecialAnimationSpeed is set to 0 and Speed is left as it was.
            if (positions.Count > 1)
            {
                mUnityCharacterController.Set(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters.AnimatorParameters.Speed, locomotionParameters.AnimatorSpeedParameterValue);
                mUnityCharacterController.Set(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters.AnimatorParameters.SpecialAnimationSpeed, locomotionParameters.AnimatorSpeedParameterValue);
            }
            else
            {
                mUnityCharacterController.Set(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters.AnimatorParameters.SpecialAnimationSpeed, 0f);
            }

            for (int idx = 0; idx < positions.Count; idx++)
            {
                CharacterPathPosition pos = positions[idx];
                var pathPosition = new PathPosition<IntVector2D>(pos.Position, pos.Finished, pos.GridPosition);
                mPath.AddPoint(pathPosition);
            }

            mMovementSpeed = mUnityCharacterController.GetCurrentMovementSpeed(locomotionParameters);

            // A zero-distance step seeds the start position. Restarting resets the start time, so
            // every MovePath eases in again.
            if (!mPath.EndOfSplineReached())
            {
                mPreviousPosition = mPath.MoveOnSpline(0.0f);
                mStarted = true;
                mMovementStartTime = Time.time;
            }
        }
    }
}
