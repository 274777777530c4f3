/*
 * Zooms the camera from camera-zoom input. The handler stores the latest X delta times the zoom
 * sensitivity, and the next enabled Update passes it to ZoomBySmoothed once and clears it.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    public class CameraZoomInputModule : ICameraInputSubmodule, IDisposable
    {
        #region Fields

        private readonly IUnityCameraController mCameraController;
        private readonly IInputMapping mInput;
        private readonly float mZoomSensitivity;
        /// <summary>
        /// Pending zoom amount, where null means none; while the module is disabled, a stored value
        /// waits for the next enabled Update.
        /// </summary>
        private float? mZoomFactor;

        public bool Enabled { get; set; }

        #endregion Fields

        #region Constructors

        public CameraZoomInputModule(IUnityCameraController cameraController, IInputMapping input, float zoomSensitivity)
        {
            mCameraController = cameraController;
            mInput = input;
            mZoomSensitivity = zoomSensitivity;
            mInput.OnCameraZoom += HandleZoom;
            Enabled = true;
        }

        #endregion Constructors

        #region Methods

        public bool Update(float t)
        {
            if (!Enabled || mZoomFactor.HasValue == false) return false;
            mCameraController.ZoomBySmoothed(mZoomFactor.Value);
            // Clearing after use keeps one input event from zooming again on every later frame.
            mZoomFactor = null;
            return true;
        }

        /// <summary>
        /// Unsubscribes the handler added in the constructor, so a disposed module no longer stores
        /// zoom input.
        /// </summary>
        public void Dispose()
        {
            mInput.OnCameraZoom -= HandleZoom;
        }

        private void HandleZoom(object sender, DragEventArgs e)
        {
            // The latest event overwrites any earlier one instead of adding to it. For example,
            // delta X 2 with sensitivity 0.5 gives ZoomBySmoothed(1).
            mZoomFactor = e.Delta.X*mZoomSensitivity;
        }

        #endregion Methods
    }
}
