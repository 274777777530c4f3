/*
 * Per-frame mouse dispatcher with two independent setups. With an IMouseInputBehavior, the public
 * ProcessMouseClicks runs the behaviour's buttons through the Unity function wrapper, reads the
 * wheel from input action 330, reports pointer moves to the behaviour's delegates and publishes
 * the cursor to shaders. With an IInputUtility and three button controllers, the explicit
 * interface ProcessMouseClicks does the same through the utility and C# events. Both paths share
 * mLastPosition and mWasMoving.
 */
using RENSAREN.UnityCommons.Input.Utility;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    using System;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
    using Core.Compatibility.Math;
    using UnityEngine;
    using UnityEngine.UI;

    public class MouseInputController : IMouseInputController, Interfaces.Input.Mouse.IMouseInputController
    {
        /// <summary>
        /// Wheel values whose magnitude is at or below this are treated as no movement.
        /// </summary>
        private const float EPSILON = 0.001f;
        private const int ZOOM_ACTION_ID = 330;

        private readonly IInputManager mInputManager;
        private readonly IInputUnityFunctionWrapper mUnityFunctionWrapper;

        private Vector2D mLastPosition;
        private bool mWasMoving;

        /// <summary>
        /// Requires a scene object named MouseCursor with an Image component, since GameObject.Find
        /// returns null otherwise. The cursor is unlocked and its image hidden.
        /// </summary>
        public MouseInputController(IInputUnityFunctionWrapper unityFunctionWrapper, IMouseInputBehavior mouseInputBehavior, IInputManager inputManager)
        {
            MouseInputBehavior = mouseInputBehavior;
            mUnityFunctionWrapper = unityFunctionWrapper;
            mInputManager = inputManager;

            unityFunctionWrapper.MouseCursor = new MouseCursor();
            Cursor.lockState = CursorLockMode.None;
            GameObject mc = GameObject.Find("MouseCursor");
            Image img = mc.GetComponent<Image>();
            img.enabled = false;
        }

        /// <summary>
        /// The online client's form: three buttons read through the utility, the wheel and moves
        /// raised as events.
        /// </summary>
        public MouseInputController(Interfaces.Input.Utility.IInputUtility utility, Interfaces.Input.Mouse.IMouseButtonController leftButton,
            Interfaces.Input.Mouse.IMouseButtonController rightButton, Interfaces.Input.Mouse.IMouseButtonController middleButton)
        {
            // This setup leaves MouseInputBehavior, the wrapper and the input manager null, so
            // only the interface ProcessMouseClicks can run; Dispose then releases the three
            // buttons.
            mUtility = utility;
            LeftButton = leftButton;
            RightButton = rightButton;
            MiddleButton = middleButton;
        }

        private readonly Interfaces.Input.Utility.IInputUtility mUtility;

        public Interfaces.Input.Mouse.IMouseButtonController LeftButton { get; private set; }

        public Interfaces.Input.Mouse.IMouseButtonController RightButton { get; private set; }

        public Interfaces.Input.Mouse.IMouseButtonController MiddleButton { get; private set; }

        public event EventHandler<DragEventArgs> OnMouseWheel;

        public event EventHandler<DragEventArgs> OnMouseMove;

        public event EventHandler<MouseActionEventArgs> OnMouseMoveStart;

        public event EventHandler<MouseActionEventArgs> OnMouseMoveEnd;

        /// <summary>
        /// Starts false, so the interface path does nothing until a caller enables it; the
        /// behaviour path ignores this flag.
        /// </summary>
        public bool Enabled { get; set; }

        void Interfaces.Input.Mouse.IMouseInputController.ProcessMouseClicks(float dT)
        {
            if (!Enabled) return;

            LeftButton.ProcessMouseClicks(dT, mUtility);
            RightButton.ProcessMouseClicks(dT, mUtility);
            MiddleButton.ProcessMouseClicks(dT, mUtility);

            var zoomValue = mUtility.MouseWheelAmount;
            // Example: a wheel amount of 0.1 yields a delta of (-0.1, -0.1), while 0.0005 is
            // ignored.
            if (OnMouseWheel != null && MouseWheelDidMove(zoomValue))
                OnMouseWheel(this, new DragEventArgs(Vector2D.One * -zoomValue, dT));

            var mousePosition = mUtility.MousePosition;
            var isMoving = mousePosition != mLastPosition;
            // The end event is raised on every frame the pointer is still, not only once after
            // motion; start fires only on the first moving frame after a still one.
            if (!isMoving)
                OnMouseMoveEnd?.Invoke(this, new MouseActionEventArgs(mousePosition));
            else
            {
                if (!mWasMoving)
                    OnMouseMoveStart?.Invoke(this, new MouseActionEventArgs(mousePosition));
                OnMouseMove?.Invoke(this, new DragEventArgs(mousePosition - mLastPosition, dT));
            }

            // Stored last, so the next frame compares against this frame's position.
            mWasMoving = isMoving;
            mLastPosition = mousePosition;
        }

        public IMouseInputBehavior MouseInputBehavior { get; private set; }

        public void Dispose()
        {
            // A null behaviour marks the utility setup, whose three buttons are disposed directly.
            if (MouseInputBehavior == null)
            {
                LeftButton.Dispose();
                RightButton.Dispose();
                MiddleButton.Dispose();
                return;
            }

            foreach (var button in MouseInputBehavior.Buttons)
            {
                button.Dispose();
            }
        }

        public Camera Camera { get; set; }

        public void ProcessMouseClicks(float dT)
        {
            // Buttons run before wheel and move handling, so a frame's button events fire first.
            foreach (var button in MouseInputBehavior.Buttons)
            {
                button.ProcessMouseClicks(dT, mUnityFunctionWrapper);
            }

            HandleMouseWheelUp(mInputManager.GetAxis(ZOOM_ACTION_ID), dT);
            HandleMouseMove(mUnityFunctionWrapper.MousePosition);
            // Publishes the pointer as a global shader vector with z and w set to 0.
            Shader.SetGlobalVector("_CursorPosition", new Vector4(mUnityFunctionWrapper.MousePosition.X, mUnityFunctionWrapper.MousePosition.Y, 0));
        }

        private void HandleMouseMove(Vector2D mousePosition)
        {
            // IsMoving reads the wrapper's position again and compares it with the previous
            // frame's. A move calls the delegate with the new position only, without a delta.
            if (IsMoving && MouseInputBehavior.OnMouseMoveDelegate != null)
            {
                MouseInputBehavior.OnMouseMoveDelegate(this, new MouseActionEventArgs(mousePosition));
            }

            // mWasMoving is computed before mLastPosition is updated, so it reflects this frame's
            // motion.
            mWasMoving = IsMoving;
            mLastPosition = mousePosition;
        }

        private bool IsMoving { get { return mUnityFunctionWrapper.MousePosition != mLastPosition; } }

        private void HandleMouseWheelUp(float zoomValue, float dT)
        {
            if (MouseInputBehavior.OnMouseWheelDelegate != null && MouseWheelDidMove(zoomValue))
            {
                MouseInputBehavior.OnMouseWheelDelegate(this, new DragEventArgs(Vector2D.One * -zoomValue, dT));
            }
        }

        private static bool MouseWheelDidMove(float zoomValue)
        {
            // The comparison is strict, so exactly 0.001 counts as still.
            return Math.Abs(zoomValue) > EPSILON;
        }
    }
}
