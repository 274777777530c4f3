/*
 * Translates named touch gestures from an input controller into the camera and cell events of the
 * input mapping. The constructor subscribes private forwarders to the "Pan", "Tap" and "Pinch"
 * gestures. Each forwarder raises its event only when a handler is attached. Consumers attach
 * handlers through the explicit add/remove accessors, which combine them into the private delegate
 * fields. As a result, one pan raises both the cell drag events and the camera drag events with
 * the same arguments, and the end of a tap raises the default action.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
    public class MobileInputMapping : IInputMapping
    {
        private readonly IInputController mInputController;

        /// <summary>
        /// These are the backing fields for the events below. A field stays null while no handler
        /// is attached, and the forwarders check for that before invoking.
        /// </summary>
        private EventHandler<DragEventArgs> mOnCameraRotateDelegate;
        private EventHandler<DragEventArgs> mOnCameraZoomDelegate;
        private EventHandler<DragEventArgs> mOnCameraSnapDelegate;
        private EventHandler<MouseActionEventArgs> mOnDefaultActionDelegate;
        private EventHandler<MouseActionEventArgs> mOnCameraDragEndDelegate;
        private EventHandler<MouseActionEventArgs> mOnCameraDragStartDelegate;
        private EventHandler<DragEventArgs> mOnCameraDragDelegate;
        private EventHandler<DragEventArgs> mOnCameraMoveDelegate;
        private EventHandler<DragEventArgs> mOnCellDragDelegate;
        private EventHandler<MouseActionEventArgs> mOnCellDragStartDelegate;
        private EventHandler<MouseActionEventArgs> mOnCellDragEndDelegate;

        public MobileInputMapping( IInputController inputController )
        {
            mInputController = inputController;

            // Pan is subscribed twice: first by the cell forwarders, then by the camera
            // forwarders, so a single pan gesture feeds both event families.
            mInputController.GestureInput[ "Pan" ].OnGestureStart += InvokeCellDragStart;
            mInputController.GestureInput[ "Pan" ].OnGestureEnd += InvokeCellDragEnd;
            mInputController.GestureInput[ "Pan" ].OnGesture += InvokeCellDrag;

            // A tap counts as the default action only when the gesture ends, not when it starts.
            mInputController.GestureInput[ "Tap" ].OnGestureEnd += InvokeDefaultAction;

            mInputController.GestureInput[ "Pan" ].OnGestureStart += InvokeCameraDragStart;
            mInputController.GestureInput[ "Pan" ].OnGestureEnd += InvokeCameraDragEnd;
            mInputController.GestureInput[ "Pan" ].OnGesture += InvokeCameraDrag;

            // Only pinch updates are forwarded, and they drive zoom; pinch start and end are not
            // forwarded.
            mInputController.GestureInput[ "Pinch" ].OnGesture += InvokeCameraZoom;
        }

        private void InvokeCellDrag( object sender, DragEventArgs e )
        {
            if( mOnCellDragDelegate != null )
            {
                mOnCellDragDelegate( sender, e );
            }
        }

        /// <summary>
        /// The start and end of a pan arrive as MouseActionEventArgs and are passed on unchanged.
        /// </summary>
        private void InvokeCellDragEnd( object sender, MouseActionEventArgs e )
        {
            if( mOnCellDragEndDelegate != null )
            {
                mOnCellDragEndDelegate( sender, e );
            }
        }

        private void InvokeCellDragStart( object sender, MouseActionEventArgs e )
        {
            if( mOnCellDragStartDelegate != null )
            {
                mOnCellDragStartDelegate( sender, e );
            }
        }

        private void HandleCameraRotation( object sender, DragEventArgs dragEventArgs )
        {
            if( mOnCameraRotateDelegate != null )
            {
                mOnCameraRotateDelegate( sender, new DragEventArgs( dragEventArgs.Delta * -57.29578f, dragEventArgs.DeltaTime ) );
            }
        }

        private void InvokeCameraSnap( object sender, DragEventArgs e )
        {
            if( mOnCameraSnapDelegate != null )
            {
                mOnCameraSnapDelegate( sender, e );
            }
        }

        /// <summary>
        /// This is called for the same pan updates as InvokeCellDrag and receives the same argument
        /// object.
        /// </summary>
        private void InvokeCameraDrag( object sender, DragEventArgs e )
        {
            if( mOnCameraDragDelegate != null )
            {
                mOnCameraDragDelegate( sender, e );
            }
        }

        private void InvokeCameraZoom( object sender, DragEventArgs e )
        {
            if( mOnCameraZoomDelegate != null )
            {
                // The zoom delta is divided by the screen's dots per inch, which turns a pixel
                // distance into inches. The same physical finger travel then yields the same value
                // at any screen density; for example, a 160 pixel pinch on a 320 dpi screen
                // becomes 0.5.
                mOnCameraZoomDelegate( sender, new DragEventArgs( e.Delta * ( 1 / Screen.dpi ), e.DeltaTime ) );
            }
        }

        private void InvokeCameraDragStart( object sender, MouseActionEventArgs mouseActionEventArgs )
        {
            if( mOnCameraDragStartDelegate != null )
            {
                mOnCameraDragStartDelegate( sender, mouseActionEventArgs );
            }
        }

        private void InvokeCameraDragEnd( object sender, MouseActionEventArgs mouseActionEventArgs )
        {
            if( mOnCameraDragEndDelegate != null )
            {
                mOnCameraDragEndDelegate( sender, mouseActionEventArgs );
            }
        }

        /// <summary>
        /// Passes the arguments from the end of the tap unchanged to the default action handlers.
        /// </summary>
        private void InvokeDefaultAction( object sender, MouseActionEventArgs mouseActionEventArgs )
        {
            if( mOnDefaultActionDelegate != null )
            {
                mOnDefaultActionDelegate( sender, mouseActionEventArgs );
            }
        }

        /// <summary>
        /// The explicit accessors store handlers in the private fields so that the forwarders can
        /// test and invoke them. Removing the last handler sets the field back to null.
        /// </summary>
        public event EventHandler<DragEventArgs> OnCameraRotate
        {
            add { mOnCameraRotateDelegate += value; }
            remove { mOnCameraRotateDelegate -= value; }
        }
        public event EventHandler<DragEventArgs> OnCameraZoom
        {
            add { mOnCameraZoomDelegate += value; }
            remove { mOnCameraZoomDelegate -= value; }
        }
        public event EventHandler<DragEventArgs> OnCameraSnap
        {
            add { mOnCameraSnapDelegate += value; }
            remove { mOnCameraSnapDelegate -= value; }
        }
        public event EventHandler<MouseActionEventArgs> OnDefaultAction
        {
            add { mOnDefaultActionDelegate += value; }
            remove { mOnDefaultActionDelegate -= value; }
        }
        public event EventHandler<MouseActionEventArgs> OnCameraDragEnd
        {
            add { mOnCameraDragEndDelegate += value; }
            remove { mOnCameraDragEndDelegate -= value; }
        }
        public event EventHandler<MouseActionEventArgs> OnCameraDragStart
        {
            add { mOnCameraDragStartDelegate += value; }
            remove { mOnCameraDragStartDelegate -= value; }
        }
        public event EventHandler<DragEventArgs> OnCameraDrag
        {
            add { mOnCameraDragDelegate += value; }
            remove { mOnCameraDragDelegate -= value; }
        }
        public event EventHandler<DragEventArgs> OnCameraMove
        {
            add { mOnCameraMoveDelegate += value; }
            remove { mOnCameraMoveDelegate -= value; }
        }
        public event EventHandler<DragEventArgs> OnCellDrag
        {
            add { mOnCellDragDelegate += value; }
            remove { mOnCellDragDelegate -= value; }
        }
        public event EventHandler<MouseActionEventArgs> OnCellDragStart
        {
            add { mOnCellDragStartDelegate += value; }
            remove { mOnCellDragStartDelegate -= value; }
        }
        public event EventHandler<MouseActionEventArgs> OnCellDragEnd
        {
            add { mOnCellDragEndDelegate += value; }
            remove { mOnCellDragEndDelegate -= value; }
        }
    }
}
