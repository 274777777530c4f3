/*
 * Moves a screen-space cursor image with the default mouse axes of a gamepad and feeds its
 * position to mouse button controllers. Setup matches GamepadMouseInputController: it enables the
 * MouseCursor image, installs an EmulatedScreenMouseCursor at (0, 0) as the wrapper's cursor,
 * locks the hardware cursor and registers the axis handlers. Each axis event moves the cursor and
 * its RectTransform at once. ProcessMouseClicks writes the transform again, runs the buttons and
 * raises the move event. There is no magnet or slow-down here.
 */
using System;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;
using UnityEngine.UI;
using static RENSAREN.UnityCommons.Visualization.JANCamera.GameCameraUnityComponent;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class GamepadScreenMouseInputController : IMouseInputController, ISimulatedCursor
    {
        private readonly EmulatedScreenMouseCursor mEmulatedWorldMouseCursor;
        private readonly IDisposable mInputActionCollection;
        private readonly GameObject mMouseCursor;
        private readonly IInputUnityFunctionWrapper mUnityFunctionWrapper;
        private Vector2D mLastPosition;
        /// <summary>
        /// Cached in the constructor; the MouseCursor object must have a RectTransform for the
        /// position writes to work.
        /// </summary>
        private RectTransform mMouseCursorTransform;

        public GamepadScreenMouseInputController(IInputUnityFunctionWrapper unityFunctionWrapper,
            IMouseInputBehavior mouseInputBehavior, IInputManager inputManager)
        {
            this.mUnityFunctionWrapper = unityFunctionWrapper;
            MouseInputBehavior = mouseInputBehavior;
            mMouseCursor = GameObject.Find("MouseCursor");
            this.mMouseCursorTransform = this.mMouseCursor.GetComponent<RectTransform>();
            mMouseCursor.GetComponent<Image>().enabled = true;

            mEmulatedWorldMouseCursor = new EmulatedScreenMouseCursor();
            // Clamped by the cursor's ExtendX and ExtendZ, which this class never sets.
            mEmulatedWorldMouseCursor.SetPosition(new Vector3(0f, 0f, 0f));

            unityFunctionWrapper.MouseCursor = mEmulatedWorldMouseCursor;
            Cursor.lockState = CursorLockMode.Locked;
            mInputActionCollection = inputManager.Register(
                new InputActionDelegate(RewiredConsts.Action.Default_MouseVertical,
                    MouseCursorVerticalActive),
                new InputActionDelegate(RewiredConsts.Action.Default_MouseHorizontal,
                    MouseCursorHorizontalActive));
        }

        public IMouseInputBehavior MouseInputBehavior { get; }
        public Camera Camera { get; set; }

        public void ProcessMouseClicks(float dT)
        {
            mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
            this.mMouseCursorTransform.position = new Vector3(mLastPosition.X, mLastPosition.Y);

            // Buttons run after the image update, with the wrapper pointing at the emulated
            // cursor.
            foreach (IMouseButtonController buttonController in MouseInputBehavior.Buttons)
                buttonController.ProcessMouseClicks(dT, mUnityFunctionWrapper);

            MouseInputBehavior.OnMouseMoveDelegate?.Invoke(this, new MouseActionEventArgs(mLastPosition));
        }

        public void Dispose()
        {
            mInputActionCollection.Dispose();
            foreach (IMouseButtonController buttonController in MouseInputBehavior.Buttons)
            {
                buttonController.Dispose();
            }
        }

        private void MouseCursorHorizontalActive(IInputEventArgs data)
        {
            // Speed scales with resolution against a 1920-wide reference. E.g. axis 1, curve 1,
            // deltaTime 0.02, MovementSpeedMetaGameplay 800, width 1280: 1 × 0.02 × 800 × 1280 /
            // 1920 ≈ 10.7 pixels right; at width 3840 it would be 32.
            var amount = CameraConfiguration.ControllerSpeedInterpolationCurve.Evaluate(Mathf.Abs(data.GetAxis())) * (data.GetAxis() < 0 ? -1f : 1f) * Time.deltaTime * CameraConfiguration.MovementSpeedMetaGameplay * Screen.width / 1920.0f;
            // SetPosition clamps the sum into ExtendX/ExtendZ, so the step stops at the range
            // edge.
            mEmulatedWorldMouseCursor.SetPosition(mEmulatedWorldMouseCursor.Position + amount * Vector3.right);
            mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
            // Updating the image here lets it follow every stick event without waiting for
            // ProcessMouseClicks.
            this.mMouseCursorTransform.position = new Vector3(mLastPosition.X, mLastPosition.Y);
        }

        private void MouseCursorVerticalActive(IInputEventArgs data)
        {
            // Vertical counterpart, scaled by height against a 1080 reference; e.g. height 2160
            // doubles the step.
            float amount = CameraConfiguration.ControllerSpeedInterpolationCurve.Evaluate(Mathf.Abs(data.GetAxis())) * (data.GetAxis() < 0 ? -1f : 1f) * Time.deltaTime * CameraConfiguration.MovementSpeedMetaGameplay * Screen.height / 1080.0f;
            mEmulatedWorldMouseCursor.SetPosition(mEmulatedWorldMouseCursor.Position + amount * Vector3.up);
            mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
            this.mMouseCursorTransform.position = new Vector3(mLastPosition.X, mLastPosition.Y);
        }

        void SetVisible(bool visible)
        {
            if (mMouseCursor != null)
            {
                // Unity null checks let a destroyed object or a missing Image be skipped.
                var image = mMouseCursor.gameObject.GetComponent<Image>();
                if (image != null)
                {
                    image.enabled = visible;
                }
            }
        }


        public void Show() => SetVisible(true);

        public void Hide() => SetVisible(false);
    }
}
