using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.Client.UIController
{
    /// <summary>
    /// Base class for ui scenes that switch their input handling between mouse and gamepad.
    /// </summary>
    public abstract class AnControllerListenerUiScene : IUserInterfaceScene, IDisposable
    {
        protected IInputManager mInputManager;
        protected readonly IInputController mInputController;
        protected readonly IUnityCameraController mCameraController;
        protected readonly IUnityUIManager mControllerUiManager;
        protected readonly List<IDisposable> mInputActionList = new List<IDisposable>();

        /// <summary>
        /// Sets up the input handling for a gamepad.
        /// </summary>
        protected abstract void SetupGamepadController();

        /// <summary>
        /// Initializes a new instance of the <see cref="AnControllerListenerUiScene"/> class.
        /// </summary>
        /// <param name="uiManager">The ui manager.</param>
        /// <param name="inputManager">The input manager.</param>
        /// <param name="inputController">The input controller.</param>
        /// <param name="cameraController">The camera controller.</param>
        public AnControllerListenerUiScene(IUnityUIManager uiManager,
            IInputManager inputManager,
            IInputController inputController,
            IUnityCameraController cameraController)
        {
            mControllerUiManager = uiManager;
            mInputManager = inputManager;
            mInputController = inputController;
            mCameraController = cameraController;

            // The device swap registration is kept in the list so Dispose can release it.
            mInputActionList.Add(mInputManager.Register(new[]
            {
                new InputActionDelegate(RewiredConsts.Action.Debug_SwapMouseInput, data => SwapInput())
            }));

            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
            // Called once at build time so the input setup matches the device that was used last.
            OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
        }

        /// <summary>
        /// Called when the active controller type has changed.
        /// </summary>
        /// <param name="type">The new controller type.</param>
        private void OnActiveControllerChanged(InputType type)
        {
            if (type == InputType.Joystick)
            {
                SetupGamepadController();
                return;
            }
            SetupMouse();
        }

        /// <summary>
        /// These scenes are drawn by the Unity UI under the ui manager's root, so they hold no NGUI
        /// anchors or panels.
        /// </summary>
        public IEnumerable<IAnchorWrapper> Anchors { get { return new IAnchorWrapper[0]; } }
        public IEnumerable<IUserInterfaceBase> Panels { get { return new IUserInterfaceBase[0]; } }

        public event Action Hidden;

        /// <summary>
        /// Shows the ui manager's root; Init of the ui manager must have run, which sets the root.
        /// </summary>
        public void Show()
        {
            mControllerUiManager.Root.SetActive(true);
        }

        /// <summary>
        /// Hides the ui manager's root and then raises Hidden.
        /// </summary>
        public void Hide()
        {
            mControllerUiManager.Root.SetActive(false);
            Hidden?.Invoke();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public virtual void Dispose()
        {
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            foreach (var inputAction in mInputActionList)
            {
                inputAction.Dispose();
            }
            // The input controller is disposed here, so it must not be shared beyond this scene.
            mInputController.Dispose();
        }

        /// <summary>
        /// Swaps between mouse/keyboard and gamepad input.
        /// </summary>
        private void SwapInput()
        {
            if (mInputManager.LastControllerWasMouseOrKeyboard())
            {
                SetupGamepadController();
                return;
            }
            SetupMouse();
        }

        /// <summary>
        /// Sets up the input handling for the mouse.
        /// </summary>
        private void SetupMouse()
        {
            Cursor.visible = true;
            // The old mouse controller is disposed first, and its behaviour is then reused for the
            // new one.
            mInputController.Mouse.Dispose();
            mInputController.Mouse = new MouseInputController(mInputController.InputUnityFunctionWrapper,
                mInputController.Mouse.MouseInputBehavior,
                mInputManager)
            {
                Camera = mCameraController != null ? mCameraController.Camera : null
            };

            if (mCameraController != null)
            {
                // With mouse input the camera stops following the cursor.
                mCameraController.IsFollowingCursor = false;
            }
        }
    }
}
