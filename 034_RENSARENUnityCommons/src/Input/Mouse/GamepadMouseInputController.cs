/*
 * Steers an on-screen cursor image with two gamepad axes and feeds its position to mouse button
 * controllers. The constructor enables the scene's MouseCursor image, places an
 * EmulatedWorldMouseCursor at the origin, installs it as the wrapper's cursor, locks the hardware
 * cursor and registers the axis handlers. Each axis event moves the emulated cursor by a
 * curve-shaped, frame-scaled amount, slowed near pickable colliders. Each ProcessMouseClicks call
 * then pulls it toward a pickable collider, moves the image, runs the button controllers and
 * raises the move event. Speed comes from the statically imported CameraConfiguration, and magnet
 * and slow-down settings come from the mCameraConfiguration asset.
 */
using System;
using System.Linq;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.ScriptableObjects;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;
using UnityEngine.UI;
using Physics = UnityEngine.Physics;
using static RENSAREN.UnityCommons.Visualization.JANCamera.GameCameraUnityComponent;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class GamepadMouseInputController : IMouseInputController, ISimulatedCursor
    {
        private readonly EmulatedWorldMouseCursor mEmulatedWorldMouseCursor;
        private readonly IDisposable mInputActionCollection;
        private readonly GameObject mMouseCursor;
        private readonly IInputUnityFunctionWrapper mUnityFunctionWrapper;
        private Vector2D mLastPosition;
        /// <summary>
        /// Transform the magnet has reached; while the first hit stays this transform no more pull
        /// is applied, and it clears once the sphere cast hits nothing.
        /// </summary>
        private Transform mLastTarget;

        private CameraConfigurationScriptableObject mCameraConfiguration;

        public GamepadMouseInputController(IInputUnityFunctionWrapper unityFunctionWrapper,
            IMouseInputBehavior mouseInputBehavior, IInputManager inputManager)
        {
            this.mUnityFunctionWrapper = unityFunctionWrapper;
            MouseInputBehavior = mouseInputBehavior;
            // Needs an active scene object named MouseCursor with an Image; GameObject.Find
            // returns null otherwise and the next line throws.
            mMouseCursor = GameObject.Find("MouseCursor");
            mMouseCursor.GetComponent<Image>().enabled = true;

            mEmulatedWorldMouseCursor = new EmulatedWorldMouseCursor();
            mEmulatedWorldMouseCursor.SetPosition(new Vector3(0f, 0f, 0f));

            // The wrapper now holds the emulated cursor; ProcessMouseClicks passes this same
            // wrapper to each button controller.
            unityFunctionWrapper.MouseCursor = mEmulatedWorldMouseCursor;
            Cursor.lockState = CursorLockMode.Locked;

            // Kept so Dispose can unregister both axis handlers.
            mInputActionCollection = inputManager.Register(
                new InputActionDelegate(RewiredConsts.Action.BattleMoveCursor_MoveCursorVertical, MouseCursorVerticalActive),
                new InputActionDelegate(RewiredConsts.Action.BattleMoveCursor_MoveCursorHorizontal, MouseCursorHorizontalActive));

            mCameraConfiguration = Resources.Load<CameraConfigurationScriptableObject>("CameraConfiguration");
        }

        public IMouseInputBehavior MouseInputBehavior { get; }
        public Camera Camera { get; set; }

        public void ProcessMouseClicks(float dT)
        {
            mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
            Vector3 cursorPos = new Vector3(mLastPosition.X, mLastPosition.Y);

            if (Camera != null && mCameraConfiguration.CameraMagnet)
            {
                // Radius MagnetSize, length 1000, Pickable layer only.
                RaycastHit[] rayHits = Physics.SphereCastAll(Camera.ScreenPointToRay(cursorPos), mCameraConfiguration.MagnetSize, 1000f, Layer.Pickable.GetMask());

                if (rayHits.Length != 0)
                {
                    //only allow one mouse object out of all near the cursor through the magnet
                    RaycastHit closestHit = rayHits.FirstOrDefault();

                    Vector3 worldPos = closestHit.collider.bounds.center;
                    // Screen-space offset from cursor to the collider's bounds center, z dropped.
                    // E.g. cursor (560, 370), target (600, 400): offset (40, 30), magnitude 50,
                    // direction (0.8, 0.6); MagnetStrength 5 moves the cursor by (4, 3), still
                    // clamped by the emulated cursor's limits.
                    Vector3 toTarget = Camera.WorldToScreenPoint(worldPos) - cursorPos;
                    toTarget.z = 0;
                    float magnitude = toTarget.magnitude;
                    toTarget.Normalize();

                    if (mLastTarget != closestHit.transform)
                    {
                        mEmulatedWorldMouseCursor.MoveX(toTarget.x * mCameraConfiguration.MagnetStrength);
                        mEmulatedWorldMouseCursor.MoveY(toTarget.y * mCameraConfiguration.MagnetStrength);

                        // The pull repeats every frame until the cursor is within MagnetCoreSize
                        // pixels, then the target is locked and no longer pulls.
                        if (magnitude <= mCameraConfiguration.MagnetCoreSize)
                        {
                            mLastTarget = closestHit.transform;
                        }
                    }
                }
                else
                {
                    // Nothing in range: unlocking lets the same target pull again on its next hit.
                    mLastTarget = null;
                }
            }

            // Re-read because the magnet may have moved the cursor.
            mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
            mMouseCursor.transform.position = new Vector3(mLastPosition.X, mLastPosition.Y);

            // Buttons run after the magnet step, so the wrapper's cursor already holds this
            // frame's final position.
            foreach (IMouseButtonController buttonController in MouseInputBehavior.Buttons)
                buttonController.ProcessMouseClicks(dT, mUnityFunctionWrapper);

            // With no subscriber the delegate is null and nothing is raised.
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

        /// <summary>
        /// The sign comes from the axis, and the curve maps its absolute value, which gives a dead
        /// zone and a response profile. Speed scales with deltaTime. Slow-down is skipped while
        /// Camera is not set.
        /// </summary>
        private void MouseCursorHorizontalActive(IInputEventArgs data)
        {
            // E.g. axis -0.5, curve value 0.3: force -0.3; with deltaTime 0.016 and
            // MovementSpeedController 500 the step is -2.4, or -1.2 with SlowDownFactor 0.5.
            var forceWithDeadZone = CameraConfiguration.ControllerSpeedInterpolationCurve.Evaluate(Mathf.Abs(data.GetAxis())) * (data.GetAxis() < 0 ? -1f : 1f);
            var amount = forceWithDeadZone * Time.deltaTime * CameraConfiguration.MovementSpeedController;
            if(Camera != null && mCameraConfiguration.CameraSlowDown)
            {
                mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
                Vector3 cursorPos = new Vector3(mLastPosition.X, mLastPosition.Y);
                // True if a sphere of radius SlowDownSize along the cursor ray hits any pickable
                // collider within 1000 units.
                if(Physics.SphereCast(Camera.ScreenPointToRay(cursorPos), mCameraConfiguration.SlowDownSize, 1000f, Layer.Pickable.GetMask()))
                {
                    amount *= mCameraConfiguration.SlowDownFactor;
                }
            }
            
            mEmulatedWorldMouseCursor.MoveX(amount);
        }

        /// <summary>
        /// Same computation as the horizontal handler, applied to Y through MoveY.
        /// </summary>
        private void MouseCursorVerticalActive(IInputEventArgs data)
        {
            var forceWithDeadZone = CameraConfiguration.ControllerSpeedInterpolationCurve.Evaluate(Mathf.Abs(data.GetAxis())) * (data.GetAxis() < 0 ? -1f : 1f);
            float amount = forceWithDeadZone * Time.deltaTime * CameraConfiguration.MovementSpeedController;
            if(Camera != null && mCameraConfiguration.CameraSlowDown)
            {
                mLastPosition = mEmulatedWorldMouseCursor.GetScreenPosition();
                Vector3 cursorPos = new Vector3(mLastPosition.X, mLastPosition.Y);
                if(Physics.SphereCast(Camera.ScreenPointToRay(cursorPos), mCameraConfiguration.SlowDownSize, 1000f, Layer.Pickable.GetMask()))
                {
                    amount *= mCameraConfiguration.SlowDownFactor;
                }
            }
            
            mEmulatedWorldMouseCursor.MoveY(amount);
        }

        void SetVisible(bool visible)
        {
            if (mMouseCursor != null)
            {
                // Both checks use Unity's null test, so a destroyed cursor object or a missing
                // Image is skipped.
                var image = mMouseCursor.gameObject.GetComponent<Image>();
                if (image != null)
                {
                    image.enabled = visible;
                }
            }
        }


        /// <summary>
        /// Show and Hide toggle only the Image; position updates and input handling continue.
        /// </summary>
        public void Show() => SetVisible(true);

        public void Hide() => SetVisible(false);
    }
}
