/*
 * Rotates the camera from camera-rotate input. The handler keeps the X delta of the latest event,
 * and the next enabled Update passes it to RotateBy once and then clears it.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using System;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    public class CameraRotationInputModule : ICameraInputSubmodule, IDisposable
    {
        private readonly IUnityCameraController mCameraController;
        private readonly IInputMapping mInput;
        /// <summary>
        /// Pending angle, where null means there is nothing to apply; while the module is disabled
        /// the angle stays pending.
        /// </summary>
        private float? mRotationAngle;

        public CameraRotationInputModule(IUnityCameraController cameraController, IInputMapping input)
        {
            mCameraController = cameraController;
            mInput = input;
            mInput.OnCameraRotate += HandleRotation;
            Enabled = true;
        }

        public bool Enabled { get; set; }

        #region IVirtualCameraInputModule Members

        #region Methods

        public bool Update(float t)
        {
            if (!Enabled || mRotationAngle.HasValue == false) return false;
            mCameraController.RotateBy(mRotationAngle.Value);
            // Clearing after use keeps one event from rotating the camera on every later frame.
            mRotationAngle = null;
            return true;
        }

        #endregion Methods

        public void Dispose()
        {
            mInput.OnCameraRotate -= HandleRotation;
        }

        private void HandleRotation(object sender, DragEventArgs e)
        {
            // Overwrites rather than adds, so with several events before one Update only the last
            // one is applied.
            mRotationAngle = e.Delta.X;
        }

        #endregion IVirtualCameraInputModule Members
    }
}
