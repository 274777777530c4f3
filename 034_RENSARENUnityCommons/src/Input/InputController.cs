/*
 * Fronts the mouse and keyboard controllers in two setups, chosen by which constructor is used. In
 * the first, Update polls the controllers each frame with scaled delta time and a Unity function
 * wrapper. In the second, ProcessInputEvents pumps them together with a gesture controller. Update
 * does nothing until SetApplicationFocus(true) is called, because the focus flag starts false.
 * Each path reads only the members its own constructor assigns, so an instance is driven through
 * one path. Dispose picks the set to release by whether GestureInput is present.
 */
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input
{
	public class InputController : IInputController, IUpdatableSystem, Interfaces.Input.IInputController
	{
	    private bool mApplicationHasFocus;

	    public InputController(IInputUnityFunctionWrapper inputUnityFunctionWrapper, IMouseInputController mouseInputController, IKeyboardInputController keyboardInputController)
        {
            InputUnityFunctionWrapper = inputUnityFunctionWrapper;
            Mouse = mouseInputController;
            Keyboard = keyboardInputController;
        }

        /// <summary>
        /// The online client's form: mouse, keyboard and gestures, pumped by ProcessInputEvents.
        /// </summary>
        public InputController(Interfaces.Input.Mouse.IMouseInputController mouseInputController, Interfaces.Input.Keyboard.IKeyboardInputController keyboardInputController, Interfaces.Input.Gesture.IGestureInputController gestureInput)
        {
            mUtilityMouse = mouseInputController;
            mUtilityKeyboard = keyboardInputController;
            GestureInput = gestureInput;
        }

        private readonly Interfaces.Input.Mouse.IMouseInputController mUtilityMouse;
        private readonly Interfaces.Input.Keyboard.IKeyboardInputController mUtilityKeyboard;

        Interfaces.Input.Mouse.IMouseInputController Interfaces.Input.IInputController.Mouse => mUtilityMouse;
        Interfaces.Input.Keyboard.IKeyboardInputController Interfaces.Input.IInputController.Keyboard => mUtilityKeyboard;
        public Interfaces.Input.Gesture.IGestureInputController GestureInput { get; private set; }

        /// <summary>
        /// dT is passed unchanged to the mouse, then the keyboard, then the gestures. All three
        /// come from the second constructor.
        /// </summary>
        public void ProcessInputEvents(float dT)
        {
            mUtilityMouse.ProcessMouseClicks(dT);
            mUtilityKeyboard.ProcessKeyDowns(dT);

            GestureInput.ProcessTouches(dT);
        }

        public IInputUnityFunctionWrapper InputUnityFunctionWrapper { get; }
        public IMouseInputController Mouse { get; set; }
        public IKeyboardInputController Keyboard { get; }

        public void Dispose()
        {
            // A non-null GestureInput marks an instance built by the second constructor, whose
            // Mouse and Keyboard properties are never assigned.
            if (GestureInput != null)
            {
                mUtilityMouse.Dispose();
                mUtilityKeyboard.Dispose();
                GestureInput.Dispose();
                return;
            }

            Mouse.Dispose();
            Keyboard.Dispose();
        }

        public void Update(IDeltaTime delta)
        {
            // While unfocused the controllers are not polled at all, so press and release edges in
            // those frames never reach their observers.
            if (!mApplicationHasFocus)
                return;

            Mouse.ProcessMouseClicks(delta.ScaledDeltaTime);
            // The keyboard gets the current mouse position so key observers can pass it on in
            // their OnIsActive arguments while a key is held.
            Keyboard.ProcessKeyDowns(delta.ScaledDeltaTime, InputUnityFunctionWrapper.MousePosition);
        }

        public void SetApplicationFocus(bool focus)
        {
            mApplicationHasFocus = focus;
        }

        public CameraDragger CameraDragger { get; set; }
	}
}
