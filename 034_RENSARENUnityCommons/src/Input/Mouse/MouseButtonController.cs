/*
 * Tracks whether one mouse button is up or down and raises down, up and drag events. One of the
 * ProcessMouseClicks overloads is called each frame: one reads edges from an IInputUtility, the
 * other from an IInputManager, with the position taken from an IInputUnityFunctionWrapper. Both go
 * through SetMouseButtonState, which resets the drag origin to the current position. While the
 * state is Down, both then emit a drag carrying the position change since the last frame. Each
 * event has two subscriber lists, one per implemented interface, and every Fire method calls both.
 */
using RENSAREN.UnityCommons.Input.Utility;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    using System;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
    using Core.Compatibility.Math;

    public class MouseButtonController : IMouseButtonController, Interfaces.Input.Mouse.IMouseButtonController
    {
        /// <summary>
        /// Button index passed to the input manager or utility; fixed at construction.
        /// </summary>
        private readonly int mButtonId;
        private readonly IInputManager mInputManager;
        /// <summary>
        /// Drag origin. It is set on every state change and after each drag, so a drag delta spans
        /// one frame.
        /// </summary>
        private Vector2D mLastPosition;
        private MouseButtonStates mMouseButtonState;

        /// <summary>
        /// This form is needed for the IInputUnityFunctionWrapper overload, which reads the button
        /// through mInputManager.
        /// </summary>
        public MouseButtonController(IInputManager inputManager, int buttonId)
        {
            mInputManager = inputManager;
            mButtonId = buttonId;
        }

        /// <summary>
        /// Leaves mInputManager null, so only the IInputUtility overload of ProcessMouseClicks can
        /// run on such an instance.
        /// </summary>
        public MouseButtonController(int index)
        {
            mButtonId = index;
        }

        /// <summary>
        /// The online client's form: edges come from the utility; a press and a release in the same
        /// frame leave the state Up, so no drag is raised.
        /// </summary>
        public void ProcessMouseClicks(float dT, Interfaces.Input.Utility.IInputUtility utility)
        {
            // Press is checked before release, so a press and release in the same frame fire both
            // the down and the up event before the state ends Up.
            if (utility.IsMouseButtonPressed(mButtonId))
                SetMouseButtonState(MouseButtonStates.Down, utility.MousePosition, FireOnButtonDown);

            if (utility.IsMouseButtonReleased(mButtonId))
                SetMouseButtonState(MouseButtonStates.Up, utility.MousePosition, FireOnButtonUp);

            // Example: pressing at (10,10) sets the origin there, so this frame's drag has delta
            // (0,0); if the pointer is at (13,10) next frame, the delta is (3,0).
            if (mMouseButtonState == MouseButtonStates.Down)
            {
                FireOnButtonDrag(this, new DragEventArgs(utility.MousePosition - mLastPosition, dT));
                mLastPosition = utility.MousePosition;
            }
        }

        public void ProcessMouseClicks(float dT, IInputUnityFunctionWrapper unityFunctionWrapper)
        {
            if (mInputManager.GetButtonDown(mButtonId, false))
            {
                SetMouseButtonState(MouseButtonStates.Down, unityFunctionWrapper.MousePosition,
                                    FireOnButtonDown);
            }

            if (mInputManager.GetButtonUp(mButtonId, false))
            {
                SetMouseButtonState(MouseButtonStates.Up, unityFunctionWrapper.MousePosition,
                                    FireOnButtonUp);
            }

            // Whenever the button is not held, the state is forced to Up without raising
            // OnButtonUp, since the lambda does nothing. This ends dragging even when no up edge
            // was reported, and because it runs on every idle frame it keeps moving the drag
            // origin to the pointer.
            if (!mInputManager.GetButton(mButtonId, true))
            {
                SetMouseButtonState(MouseButtonStates.Up, unityFunctionWrapper.MousePosition, (controller, args) => { });
            }

            // A drag fires on every Down frame, including the press frame with a zero delta.
            if (mMouseButtonState != MouseButtonStates.Down)
            {
                return;
            }

            FireOnButtonDrag(this, new DragEventArgs(unityFunctionWrapper.MousePosition - mLastPosition, dT));
            mLastPosition = unityFunctionWrapper.MousePosition;
        }

        public int ButtonId
        {
            get { return mButtonId; }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Position and state are written before the callback runs; a null delegate only updates
        /// them.
        /// </summary>
        private void SetMouseButtonState(MouseButtonStates state, Vector2D position, Action<IMouseButtonController, MouseActionEventArgs> actionDelegate)
        {
            mLastPosition = position;
            mMouseButtonState = state;

            if (actionDelegate != null)
            {
                actionDelegate(this, new MouseActionEventArgs(position));
            }
        }
        #region Events
        /// <summary>
        /// Holds subscribers added through the Interfaces.Input.Mouse interface. They are kept
        /// apart from the public events below but fired by the same Fire methods, always after the
        /// public ones.
        /// </summary>
        private Interfaces.Input.Mouse.OnButtonDownEventHandler mUtilityOnButtonDownInvoker;
        private Interfaces.Input.Mouse.OnButtonUpEventHandler mUtilityOnButtonUpInvoker;
        private Interfaces.Input.Mouse.OnButtonDragEventHandler mUtilityOnButtonDragInvoker;

        event Interfaces.Input.Mouse.OnButtonDownEventHandler Interfaces.Input.Mouse.IMouseButtonController.OnButtonDown
        {
            // Synchronized on an instance method locks on the object itself, so adds and removes
            // from several threads do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mUtilityOnButtonDownInvoker += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mUtilityOnButtonDownInvoker -= value; }
        }

        event Interfaces.Input.Mouse.OnButtonUpEventHandler Interfaces.Input.Mouse.IMouseButtonController.OnButtonUp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mUtilityOnButtonUpInvoker += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mUtilityOnButtonUpInvoker -= value; }
        }

        event Interfaces.Input.Mouse.OnButtonDragEventHandler Interfaces.Input.Mouse.IMouseButtonController.OnButtonDrag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mUtilityOnButtonDragInvoker += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mUtilityOnButtonDragInvoker -= value; }
        }

        private OnButtonDownEventHandler mOnButtonDownInvoker;

        public event OnButtonDownEventHandler OnButtonDown
        {
            add { this.AddHandler_OnButtonDown(value); }
            remove { this.RemoveHandler_OnButtonDown(value); }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void AddHandler_OnButtonDown(OnButtonDownEventHandler value)
        {
            // Delegate.Combine on a null field yields the handler alone. Delegate.Remove of the
            // last handler sets the field back to null, and removing an absent handler leaves it
            // unchanged.
            this.mOnButtonDownInvoker = (OnButtonDownEventHandler)System.Delegate.Combine(this.mOnButtonDownInvoker, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnButtonDown(OnButtonDownEventHandler value)
        {
            this.mOnButtonDownInvoker = (OnButtonDownEventHandler)System.Delegate.Remove(this.mOnButtonDownInvoker, value);
        }

        private void FireOnButtonDown(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            // The invoker is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot make it null.
            var invoker = this.mOnButtonDownInvoker;
            if (invoker != null) invoker.Invoke(logicElement, mouseActionEventArgs);
            // Interface subscribers receive this as sender rather than the logicElement argument.
            this.mUtilityOnButtonDownInvoker?.Invoke(this, mouseActionEventArgs);
        }
        private OnButtonUpEventHandler mOnButtonUpInvoker;

        public event OnButtonUpEventHandler OnButtonUp
        {
            add { this.AddHandler_OnButtonUp(value); }
            remove { this.RemoveHandler_OnButtonUp(value); }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void AddHandler_OnButtonUp(OnButtonUpEventHandler value)
        {
            this.mOnButtonUpInvoker = (OnButtonUpEventHandler)System.Delegate.Combine(this.mOnButtonUpInvoker, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnButtonUp(OnButtonUpEventHandler value)
        {
            this.mOnButtonUpInvoker = (OnButtonUpEventHandler)System.Delegate.Remove(this.mOnButtonUpInvoker, value);
        }

        private void FireOnButtonUp(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            var invoker = this.mOnButtonUpInvoker;
            if (invoker != null) invoker.Invoke(logicElement, mouseActionEventArgs);
            this.mUtilityOnButtonUpInvoker?.Invoke(this, mouseActionEventArgs);
        }

        private OnButtonDragEventHandler mOnButtonDragInvoker;

        public event OnButtonDragEventHandler OnButtonDrag
        {
            add { this.AddHandler_OnButtonDrag(value); }
            remove { this.RemoveHandler_OnButtonDrag(value); }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void AddHandler_OnButtonDrag(OnButtonDragEventHandler value)
        {
            this.mOnButtonDragInvoker = (OnButtonDragEventHandler)System.Delegate.Combine(this.mOnButtonDragInvoker, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnButtonDrag(OnButtonDragEventHandler value)
        {
            this.mOnButtonDragInvoker = (OnButtonDragEventHandler)System.Delegate.Remove(this.mOnButtonDragInvoker, value);
        }

        /// <summary>
        /// Receives the per-frame delta and elapsed time built by ProcessMouseClicks.
        /// </summary>
        private void FireOnButtonDrag(IMouseButtonController logicElement, DragEventArgs empty)
        {
            var invoker = this.mOnButtonDragInvoker;
            if (invoker != null) invoker.Invoke(logicElement, empty);
            this.mUtilityOnButtonDragInvoker?.Invoke(this, empty);
        }
        #endregion
    }
}
