/*
 * Moves the camera toward a target each frame while the module lock is open, covering a fixed
 * fraction of the remaining offset per Update. The target is dropped when the lock is closed, the
 * module is disabled, Cancel is called, or the ground position equals the target. Update always
 * returns null.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    public class FollowTargetModule : ICameraControllerModule, IDisposable, IFollowTargetModule
    {
        #region Fields

        private readonly IUnityCameraController mCameraController;
        private readonly IModuleLock mModuleLock;
        private readonly float mAccelerationFactor;
        private ICameraTarget mTarget;
        public bool Enabled { get; set; }

        #endregion Fields

        #region Constructors

        public FollowTargetModule(IUnityCameraController cameraController, IModuleLock moduleLock, float accelerationFactor)
        {
            mCameraController = cameraController;
            mModuleLock = moduleLock;
            mAccelerationFactor = accelerationFactor;
            Enabled = true;
        }

        #endregion Constructors

        #region Methods

        public float? Update(float t)
        {
            if (!CheckLock(t) || mTarget == null || !Enabled)
            {
                // A target set while the lock is closed is dropped here rather than kept for
                // later.
                mTarget = null;
                return null;
            }

            // For example, an offset of (10, 0) with acceleration factor 0.1 passes (1, 0) to
            // Move.
            mCameraController.Move((mTarget.Position - mCameraController.GroundPosition) * mAccelerationFactor);
            // Only an exact match ends following; otherwise the target is kept for the next frame.
            if (mCameraController.GroundPosition != mTarget.Position) return null;
            mTarget = null;
            return null;
        }

        private bool CheckLock(float t)
        {
            // Unlock comes before Update(t), and Unlocked is read only after both calls, so the
            // lock's state after this frame's update decides whether the frame runs.
            mModuleLock.Unlock();
            mModuleLock.Update(t);
            return mModuleLock.Unlocked;
        }

        public void Cancel(float t)
        {
            mModuleLock.Lock(t);
            mTarget = null;
        }

        public void SetTarget(ICameraTarget target)
        {
            mTarget = target;
        }

        #endregion Methods

        public void Dispose()
        {
        }
    }
}
