/*
 * Turns a visual entity toward a 2D look direction at a fixed angular speed, as an updatable task.
 * The first Update captures the entity's current rotation and computes the target rotation and the
 * duration. Later Updates interpolate by scaled time until the duration has passed, then mark the
 * task completed and invoke Callback.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Extensions;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Animation
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class RotateAgentTask : IUpdatableTask
    {
        public bool Completed { get; private set; }
        public System.Action Callback { get; set; }
        /// <summary>
        /// Duration is the angle divided by this speed, so a 90 degree turn takes 90 / 530, about
        /// 0.17 seconds.
        /// </summary>
        const float DEGREES_PER_SECOND = 530f;
        /// <summary>
        /// Turns smaller than this many degrees complete without moving the entity.
        /// </summary>
        const float NO_ROTATION_TRESHOLD = 2;

        private readonly IVisualEntity mVisualEntity;
        private readonly Vector2D mTargetLookDirection;
        private float mDuration;
        private float mCurrentTime;
        private bool mStarted;

        private UnityEngine.Quaternion mStart;
        private UnityEngine.Quaternion mEnd;
        private float mAngle;

        public RotateAgentTask(IVisualEntity visualEntity, Vector2D targetLookDirection)
        {
            mVisualEntity = visualEntity;
            mTargetLookDirection = targetLookDirection;
        }

        public void Update(IDeltaTime delta)
        {
            // Start and end are taken lazily, so the turn begins from wherever the entity faces
            // when the task first runs, not when it was built.
            if (!mStarted)
            {
                mStarted = true;
                mStart = mVisualEntity.GameObject.transform.rotation;
                mEnd = mStart.Copy();
                mEnd.SetLookRotation(mTargetLookDirection.ToVector3(), UnityEngine.Vector3.up);
                mAngle = UnityEngine.Quaternion.Angle(mStart, mEnd);
                mDuration = (mAngle / DEGREES_PER_SECOND);
            }

            if (mAngle < NO_ROTATION_TRESHOLD) Complete();

            if (Completed) return;

            mCurrentTime += delta.ScaledDeltaTime;
            // The factor is clamped to 1 so an overshooting frame lands exactly on the target.
            mVisualEntity.GameObject.transform.rotation = UnityEngine.Quaternion.Lerp(mStart, mEnd, UnityEngine.Mathf.Min(mCurrentTime / mDuration, 1f));
            if (mCurrentTime > mDuration) Complete();
        }

        void Complete()
        {
            Completed = true;
            // Callback must be assigned before the task completes.
            Callback();
        }
        

        public override string ToString()
        {
            return string.Format("RotateAgentTask(entity: {0}, targetDirection: {1}, completed: {2})", mVisualEntity, mTargetLookDirection, Completed);
        }
    }
}
