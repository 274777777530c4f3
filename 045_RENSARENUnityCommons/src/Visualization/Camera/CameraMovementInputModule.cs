/*
 * Turns camera-move input and ground-plane drags into camera movement. Move events accumulate
 * between frames, and drag start and end set an anchor point and switch dragging on and off. Each
 * successful Update sends the keyboard part through MoveSmoothed and the drag part through Move,
 * then clears the accumulation and re-anchors. Move events while enabled and every drag end fire
 * the trigger system.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using System;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    public class CameraMovementInputModule : ICameraInputSubmodule, IDisposable
    {
        private readonly IUnityCameraController mCameraController;
        private readonly IInputMapping mInput;
        private readonly IDragController mDragController;
        private readonly float mKeyboardSensitivity;
        private readonly ITriggerableElement mTriggerSystem;

        /// <summary>
        /// Ground-plane point seen at the last drag start or the last successful Update; the drag
        /// offset is measured from it.
        /// </summary>
        private Vector2D mPreviousPoint;
        /// <summary>
        /// Move input summed since the last successful Update; it is kept whenever Update returns
        /// false.
        /// </summary>
        private Vector2D mCurrentCameraMovement;
        private bool mDragEnabled;

        public CameraMovementInputModule(IUnityCameraController cameraController, IInputMapping input, IDragController dragController, float keyboardSensitivity, ITriggerableElement triggerSystem)
        {
            mCameraController = cameraController;
            mInput = input;
            mDragController = dragController;
            mKeyboardSensitivity = keyboardSensitivity;
            mTriggerSystem = triggerSystem;
            mInput.OnCameraMove += OnMove;
            mDragController.OnDragStart += HandleDragStart;
            mDragController.OnDragEnd += HandleDragEnd;
            mPreviousPoint = mDragController.CurrentGroundPlanePoint;
            Enabled = true;
        }

        private void OnMove(object sender, DragEventArgs dragEventArgs)
        {
            // Each event adds its delta scaled by its own time step, so several events in one
            // frame add up rather than replace each other.
            mCurrentCameraMovement += dragEventArgs.Delta * dragEventArgs.DeltaTime;
            if(Enabled) mTriggerSystem.Fire(1443793);
        }

        #region IVirtualCameraInputModule Members

        #region Methods

        private void HandleDragStart(object sender, EventArgs e)
        {
            mPreviousPoint = mDragController.CurrentGroundPlanePoint;
            mDragEnabled = true;
        }

        private void HandleDragEnd(object sender, EventArgs e)
        {
            mTriggerSystem.Fire(1443793);
            mDragEnabled = false;
        }

        public bool Update(float t)
        {
            // For example, an accumulation of (0.5, 0) with keyboard sensitivity 4 gives twice
            // RightDirection, because X maps onto the right direction and Y onto the forward
            // direction.
            var keyboardMove = KeyboardMovement*mKeyboardSensitivity;
            // Previous minus current point, so the camera moves opposite to the way the ground
            // point shifted since the last anchor.
            var dragMove = mDragEnabled? mPreviousPoint - mDragController.CurrentGroundPlanePoint : Vector2D.Zero;
            if (!Enabled || dragMove + keyboardMove == Vector2D.Zero) return false;
            mCameraController.MoveSmoothed(keyboardMove);
            mCameraController.Move(dragMove);
            // Clearing and re-anchoring happen only after a move, so input from disabled frames
            // stays pending until the module is enabled again.
            mCurrentCameraMovement = Vector2D.Zero;
            mPreviousPoint = mDragController.CurrentGroundPlanePoint;
            return true;
        }

        #endregion Methods

        #endregion IVirtualCameraInputModule Members
        public bool Enabled { get; set; }

        #region Properties

        private Vector2D KeyboardMovement
        {
            get { return (mCurrentCameraMovement.X*mCameraController.RightDirection + mCurrentCameraMovement.Y*mCameraController.ForwardDirection); }
        }

        #endregion Properties

        /// <summary>
        /// Removes the three handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            mInput.OnCameraMove -= OnMove;
            mDragController.OnDragStart -= HandleDragStart;
            mDragController.OnDragEnd -= HandleDragEnd;
        }
    }
}
