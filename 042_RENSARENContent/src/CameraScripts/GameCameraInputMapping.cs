/*
 * Turns raw input from an IInputController into camera-level events for the rest of the game. The
 * constructor subscribes private relay methods to mouse, gesture and keyboard sources. Each relay
 * raises its matching public event, or does nothing if that event has no subscribers. Touch and
 * mouse input are merged here: taps and left clicks share one default action, and pans and
 * right-button drags share one drag path. Callers subscribe to the public events and never touch
 * the controller directly.
 */
using System;
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.Content.CameraScripts
{
    public class GameCameraInputMapping : IInputMapping
    {
        /// <summary>
        /// Held so the constructor can wire its events; it is not read again after construction in
        /// the code here.
        /// </summary>
        private readonly IInputController mInputController;

        /// <summary>
        /// All wiring happens here, so the controller must already expose "Tap", "Pan" and "Pinch"
        /// gestures and the four arrow keys when the mapping is created.
        /// </summary>
        public GameCameraInputMapping(IInputController inputController)
        {
            mInputController = inputController;
            // The mouse wheel and the pinch gesture both go to the same zoom relay, so
            // OnCameraZoom subscribers cannot tell which device produced the DragEventArgs.
            mInputController.Mouse.OnMouseWheel += InvokeCameraZoom;
            mInputController.GestureInput["Tap"].OnGestureEnd += InvokeDefaultAction;
            // The Pan gesture feeds the same start, drag and end relays as the right mouse button,
            // so touch panning and right-drag share one camera drag sequence.
            mInputController.GestureInput["Pan"].OnGestureStart += InvokeCameraDragStart;
            mInputController.GestureInput["Pan"].OnGestureEnd += InvokeCameraDragEnd;
            mInputController.GestureInput["Pan"].OnGesture += InvokeCameraDrag;
            mInputController.GestureInput["Pinch"].OnGesture += InvokeCameraZoom;

            // A left-button release and the end of a tap both raise OnDefaultAction with the same
            // MouseActionEventArgs type.
            mInputController.Mouse.LeftButton.OnButtonUp += InvokeDefaultAction;

            mInputController.Mouse.RightButton.OnButtonDown += InvokeCameraDragStart;
            mInputController.Mouse.RightButton.OnButtonUp += InvokeCameraDragEnd;
            mInputController.Mouse.RightButton.OnButtonDrag += InvokeCameraDrag;

            // Each held arrow key raises its own OnCameraMove with a unit direction and that
            // frame's delta time. The keyboard's sender is discarded and this mapping is passed
            // instead. Holding Up and Right together therefore gives two move events, one with
            // Vector2D.Up and one with Vector2D.Right.
            mInputController.Keyboard[KeyCode.UpArrow].OnIsActive += (_, e) => InvokeCameraMove(this, Vector2D.Up, e.DeltaTime);
            mInputController.Keyboard[KeyCode.LeftArrow].OnIsActive += (_, e) => InvokeCameraMove(this, Vector2D.Left, e.DeltaTime);
            mInputController.Keyboard[KeyCode.DownArrow].OnIsActive += (_, e) => InvokeCameraMove(this, Vector2D.Down, e.DeltaTime);
            mInputController.Keyboard[KeyCode.RightArrow].OnIsActive += (_, e) => InvokeCameraMove(this, Vector2D.Right, e.DeltaTime);
        }

        #region Camera

        /// <summary>
        /// The public event wraps a private delegate field so the relays can test it for null and
        /// invoke it directly. The same pattern repeats for every event below.
        /// </summary>
        private EventHandler<DragEventArgs> onCameraRotateDelegate;
        public event EventHandler<DragEventArgs> OnCameraRotate
        {
            // Synchronized makes the accessor lock on this instance, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler while the delegate chain is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { onCameraRotateDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { onCameraRotateDelegate -= value; }
        }

        // Just a relay
        private void InvokeCameraSnap(object sender, DragEventArgs e)
        {
            // If no handler is attached, the call is simply skipped instead of throwing a
            // NullReferenceException.
            if (onCameraSnapDelegate != null)
                onCameraSnapDelegate(sender, e);
        }

        /// <summary>
        /// Holds the subscribers that InvokeCameraZoom raises for both wheel and pinch input.
        /// </summary>
        private EventHandler<DragEventArgs> onCameraZoomDelegate;
        public event EventHandler<DragEventArgs> OnCameraZoom
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { onCameraZoomDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { onCameraZoomDelegate -= value; }
        }

        // Just a relay
        private void InvokeCameraZoom(object sender, DragEventArgs e)
        {
            if (onCameraZoomDelegate != null)
                onCameraZoomDelegate(sender, e);
        }

        private EventHandler<DragEventArgs> onCameraSnapDelegate;
        public event EventHandler<DragEventArgs> OnCameraSnap
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { onCameraSnapDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { onCameraSnapDelegate -= value; }
        }

        /// <summary>
        /// Holds the subscribers for tap-end and left-button-up events.
        /// </summary>
        private EventHandler<MouseActionEventArgs> mOnDefaultActionDelegate;

        /// <summary>
        /// Gets fired when the default action should be performed
        /// </summary>
        public event EventHandler<MouseActionEventArgs> OnDefaultAction
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnDefaultActionDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnDefaultActionDelegate -= value; }
        }

        private EventHandler<MouseActionEventArgs> mOnCameraDragEndDelegate;

        /// <summary>
        /// Gets fired when the camera dragging should stop
        /// </summary>
        public event EventHandler<MouseActionEventArgs> OnCameraDragEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnCameraDragEndDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnCameraDragEndDelegate -= value; }
        }

        /// <summary>
        /// Holds the subscribers for drag start, raised by Pan gesture start or right-button down.
        /// </summary>
        private EventHandler<MouseActionEventArgs> mOnCameraDragStartDelegate;

        /// <summary>
        /// Gets fired when the camera dragging should start
        /// </summary>
        public event EventHandler<MouseActionEventArgs> OnCameraDragStart
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnCameraDragStartDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnCameraDragStartDelegate -= value; }
        }

        /// <summary>
        /// Holds the subscribers for each drag step, raised by Pan gesture updates or right-button
        /// drags.
        /// </summary>
        private EventHandler<DragEventArgs> mOnCameraDragDelegate;

        /// <summary>
        /// Gets fired when the camera should be dragged
        /// </summary>
        public event EventHandler<DragEventArgs> OnCameraDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnCameraDragDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnCameraDragDelegate -= value; }
        }

        /// <summary>
        /// Unlike the other drag events, its DragEventArgs are built inside this class by
        /// InvokeCameraMove, not passed on from the controller.
        /// </summary>
        private EventHandler<DragEventArgs> mOnCameraMoveDelegate;

        public event EventHandler<DragEventArgs> OnCameraMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnCameraMoveDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnCameraMoveDelegate -= value; }
        }

        private EventHandler<DragEventArgs> mOnCellDragDelegate;
        public event EventHandler<DragEventArgs> OnCellDrag
        {
            add { mOnCellDragDelegate += value; }
            remove { mOnCellDragDelegate -= value; }
        }


        private EventHandler<MouseActionEventArgs> mOnCellDragStartDelegate;
        public event EventHandler<MouseActionEventArgs> OnCellDragStart
        {
            add { mOnCellDragStartDelegate += value; }
            remove { mOnCellDragStartDelegate -= value; }
        }

        private EventHandler<MouseActionEventArgs> mOnCellDragEndDelegate;
        public event EventHandler<MouseActionEventArgs> OnCellDragEnd
        {
            add { mOnCellDragEndDelegate += value; }
            remove { mOnCellDragEndDelegate -= value; }
        }
        #endregion

        #region relays

        /// <summary>
        /// The relays pass the original sender and event args through unchanged. The only exception
        /// is InvokeCameraMove, which builds its own args.
        /// </summary>
        private void InvokeCameraDrag(object sender, DragEventArgs e)
        {
            if (mOnCameraDragDelegate != null)
                mOnCameraDragDelegate(sender, e);
        }

        /// <summary>
        /// Called from both the Pan gesture start and the right-button down events.
        /// </summary>
        void InvokeCameraDragStart(object sender, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnCameraDragStartDelegate != null)
                mOnCameraDragStartDelegate(sender, mouseActionEventArgs);
        }

        /// <summary>
        /// Called from both the Pan gesture end and the right-button up events. Subscribers should
        /// treat either source as the end of the drag started by InvokeCameraDragStart.
        /// </summary>
        void InvokeCameraDragEnd(object sender, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnCameraDragEndDelegate != null)
                mOnCameraDragEndDelegate(sender, mouseActionEventArgs);
        }

        void InvokeDefaultAction(object sender, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnDefaultActionDelegate != null)
                mOnDefaultActionDelegate(sender, mouseActionEventArgs);
        }

        /// <summary>
        /// A new DragEventArgs is created on every call from the direction and delta time. With
        /// Vector2D.Left and a delta time of 0.016, subscribers receive those two values.
        /// </summary>
        private void InvokeCameraMove(object sender, Vector2D amount, float deltaTime)
        {
            if (mOnCameraMoveDelegate != null)
                mOnCameraMoveDelegate(sender, new DragEventArgs(amount, deltaTime));
        }
        #endregion
    }
}
