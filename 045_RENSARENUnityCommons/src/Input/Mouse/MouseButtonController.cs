/*
 * Turns per-frame polling of one mouse button into down, up and drag events. ProcessMouseClicks is
 * called with the frame delta and an IInputUtility. It checks the press and release edges, storing
 * the new state and position for each, and raises drags while the state is Down. mLastPosition is
 * shared by edge handling and drag handling, so each drag reports movement since the last edge or
 * the last drag. Handlers are combined into the invoker fields through synchronized helper
 * methods.
 */
using System;
using System.Runtime.CompilerServices;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class MouseButtonController : IMouseButtonController
    {
        #region C'tors / D'tors

        /// <summary>
        /// The index is passed unchanged to the utility's button queries and is not range-checked
        /// here.
        /// </summary>
        public MouseButtonController(int index)
        {
            mButtonIndex = index;
        }

        #endregion

        #region IMouseButtonController Members

        public void ProcessMouseClicks(float dT, IInputUtility utility)
        {
            // The press is checked before the release. If both happen in one frame, the state ends
            // as Up and no drag fires for that frame.
            if (utility.IsMouseButtonPressed(mButtonIndex))
                SetMouseButtonState(MouseButtonStates.Down, utility.MousePosition, FireOnButtonDown);

            if (utility.IsMouseButtonReleased(mButtonIndex))
                SetMouseButtonState(MouseButtonStates.Up, utility.MousePosition, FireOnButtonUp);

            // On the press frame, mLastPosition was just set to the current position, so the first
            // drag is zero. For example, a press at (10,10) gives (0,0), and a move to (15,12) on
            // the next frame gives (5,2). A drag fires every frame the button is held, even
            // without movement.
            if (mMouseButtonState == MouseButtonStates.Down)
            {
                FireOnButtonDrag(this, new DragEventArgs(utility.MousePosition - mLastPosition, dT));
                mLastPosition = utility.MousePosition;
            }
        }

        public void Dispose()
        {
        }

        public event OnButtonDownEventHandler OnButtonDown
        {
            add { AddHandler_OnButtonDown(value); }
            remove { RemoveHandler_OnButtonDown(value); }
        }

        public event OnButtonUpEventHandler OnButtonUp
        {
            add { AddHandler_OnButtonUp(value); }
            remove { RemoveHandler_OnButtonUp(value); }
        }

        public event OnButtonDragEventHandler OnButtonDrag
        {
            add { AddHandler_OnButtonDrag(value); }
            remove { RemoveHandler_OnButtonDrag(value); }
        }

        #endregion

        #region Fields

        private MouseButtonStates mMouseButtonState;
        private readonly int mButtonIndex;
        /// <summary>
        /// Reset on every press, release and drag frame, so it is the reference point for the next
        /// drag delta.
        /// </summary>
        private Vector2D mLastPosition;

        private OnButtonDownEventHandler mOnButtonDownInvoker;
        private OnButtonUpEventHandler mOnButtonUpInvoker;
        private OnButtonDragEventHandler mOnButtonDragInvoker;

        #endregion

        #region Helpers

        /// <summary>
        /// Position and state are stored before the callback runs. Here the callbacks are always
        /// method groups, so the null check never skips a call from this class.
        /// </summary>
        private void SetMouseButtonState(MouseButtonStates state, Vector2D position,
            Action<IMouseButtonController, MouseActionEventArgs> actionDelegate)
        {
            mLastPosition = position;
            mMouseButtonState = state;

            if(actionDelegate != null)
            {
                actionDelegate(this, new MouseActionEventArgs(position));
            }
        }

        #endregion

        #region On Button Down

        /// <summary>
        /// Synchronized locks the instance during the combine, so concurrent subscribe and
        /// unsubscribe calls do not drop handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnButtonDown(OnButtonDownEventHandler value)
        {
            mOnButtonDownInvoker += value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnButtonDown(OnButtonDownEventHandler value)
        {
            mOnButtonDownInvoker -= value;
        }


        /// <summary>
        /// The signature matches Action&lt;IMouseButtonController, MouseActionEventArgs&gt;, so
        /// this method can be passed directly to SetMouseButtonState.
        /// </summary>
        private void FireOnButtonDown(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if(mOnButtonDownInvoker != null)
            {
                mOnButtonDownInvoker(logicElement, mouseActionEventArgs);
            }
        }

        #endregion

        #region On Button Up

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnButtonUp(OnButtonUpEventHandler value)
        {
            mOnButtonUpInvoker += value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnButtonUp(OnButtonUpEventHandler value)
        {
            mOnButtonUpInvoker -= value;
        }

        private void FireOnButtonUp(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if(mOnButtonUpInvoker != null)
            {
                mOnButtonUpInvoker(logicElement, mouseActionEventArgs);
            }
        }

        #endregion

        #region On Button Drag

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnButtonDrag(OnButtonDragEventHandler value)
        {
            mOnButtonDragInvoker += value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnButtonDrag(OnButtonDragEventHandler value)
        {
            mOnButtonDragInvoker -= value;
        }

        /// <summary>
        /// The argument carries the real displacement and delta built in ProcessMouseClicks.
        /// Nothing happens when there are no subscribers.
        /// </summary>
        private void FireOnButtonDrag(IMouseButtonController logicElement, DragEventArgs empty)
        {
            if(mOnButtonDragInvoker != null)
                mOnButtonDragInvoker(logicElement, empty);
        }

        #endregion
    }
}
