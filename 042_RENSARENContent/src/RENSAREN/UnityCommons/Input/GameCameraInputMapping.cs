/*
 * Turns raw input-controller events into camera input callbacks. The constructor binds handlers
 * for the two snap buttons and for the drag, rotate, zoom and snap axes. Each handler forwards the
 * event's float value, or the button id, to every registered InputChangedCallback in registration
 * order. A callback added through AddFilter or Setup receives only events raised after it was
 * added.
 */
using System;
using System.Collections.Generic;

using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

namespace RENSAREN.UnityCommons.Input
{
    public class GameCameraInputMapping : IInputMapping
    {
        /// <summary>
        /// Each callback is held once, because AddFilter skips duplicates.
        /// </summary>
        private List<InputChangedCallback> mCallbacks;

        public GameCameraInputMapping(IInputController inputController)
        {
            mCallbacks = new List<InputChangedCallback>();

            // Buttons are bound as pressed handlers and axes as changed handlers, keyed by their
            // enum values cast to int.
            inputController.BindButtonPressedHandler((int)ButtonEvent.SnapLeft, new EventHandler<InputEventArgs>(InvokeSnapLeft));
            inputController.BindButtonPressedHandler((int)ButtonEvent.SnapRight, new EventHandler<InputEventArgs>(InvokeSnapRight));

            inputController.BindAxisChangedHandler((int)AxisEvent.DragX, new EventHandler<InputEventArgs>(InvokeDragX));
            inputController.BindAxisChangedHandler((int)AxisEvent.DragY, new EventHandler<InputEventArgs>(InvokeDragY));

            inputController.BindAxisChangedHandler((int)AxisEvent.RotateAxis, new EventHandler<InputEventArgs>(InvokeRotateAxis));
            inputController.BindAxisChangedHandler((int)AxisEvent.ZoomAxis, new EventHandler<InputEventArgs>(InvokeZoomAxis));
            inputController.BindAxisChangedHandler((int)AxisEvent.SnapAxis, new EventHandler<InputEventArgs>(InvokeSnapAxis));
        }

        public void AddFilter(InputChangedCallback callback)
        {
            // Contains uses default equality, so a callback instance added twice is kept once and
            // gets each event once.
            if (!this.mCallbacks.Contains(callback))
            {
                mCallbacks.Add(callback);
            }
        }

        public void Setup(InputChangedCallback callback)
        {
            // Setup simply calls AddFilter and adds nothing else.
            this.AddFilter(callback);
        }
        #region Inputs

        private void InvokeRotateAxis(object sender, InputEventArgs e)
        {
            // Adding a callback from inside a callback during this loop changes the list being
            // enumerated, which makes the List enumerator throw InvalidOperationException.
            foreach (var value in mCallbacks)
            {
                value.RotateAxisChanged(e.ValueAsFloat);
            }
        }

        private void InvokeZoomAxis(object sender, InputEventArgs e)
        {
            foreach (var value in mCallbacks)
            {
                value.ZoomAxisChanged(e.ValueAsFloat);
            }
        }

        private void InvokeSnapAxis(object sender, InputEventArgs e)
        {
            foreach (var value in mCallbacks)
            {
                value.SnapAxisChanged(e.ValueAsFloat);
            }
        }

        private void InvokeSnapRight(object sender, InputEventArgs e)
        {
            foreach (var value in mCallbacks)
            {
                // Snap buttons pass their ButtonEvent id rather than a value, so one ButtonPressed
                // callback serves both directions.
                value.ButtonPressed((int)ButtonEvent.SnapRight);
            }
        }

        private void InvokeSnapLeft(object sender, InputEventArgs e)
        {
            foreach (var value in mCallbacks)
            {
                value.ButtonPressed((int)ButtonEvent.SnapLeft);
            }
        }

        private void InvokeDragX(object sender, InputEventArgs e)
        {
            foreach (var value in mCallbacks)
            {
                // Drag is forwarded per axis, so X and Y arrive as separate calls.
                value.DragXAxisChanged(e.ValueAsFloat);
            }
        }

        private void InvokeDragY(object sender, InputEventArgs e)
        {
            foreach (var value in mCallbacks)
            {
                value.DragYAxisChanged(e.ValueAsFloat);
            }
        }

        #endregion
    }
}
