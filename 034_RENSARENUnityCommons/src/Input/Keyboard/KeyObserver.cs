/*
 * Tracks the on/off state of one key and turns it into events. ToggleOn and ToggleOff raise
 * OnActivate and OnDeactivate only on a real state change. Each Update call made while the key is
 * on raises an OnIsActive event. The two Update overloads feed two separate OnIsActive events: the
 * public one carries the mouse position, and the explicit interface one carries drag arguments
 * with the frame delta. Subscriptions live in private multicast delegates whose add and remove
 * accessors are serialized on the instance.
 */
using System;
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public class KeyObserver : IModifyableKeyObserver, Interfaces.Input.Keyboard.IModifyableKeyObserver
    {
        private bool mIsActive;
        private Action mOnActivateDelegate;
        private Action mOnDeactivateDelegate;
        private EventHandler<MouseActionEventArgs> mOnIsActiveDelegate;
        private EventHandler<DragEventArgs> mOnIsActiveDragDelegate;

        public void ToggleOn()
        {
            // Repeated ToggleOn calls are ignored, so a caller may toggle every frame a key is
            // held and OnActivate still fires once.
            if (mIsActive)
                    return;

            mIsActive = true;
            mOnActivateDelegate?.Invoke();

        }

        public void ToggleOff()
        {
            if (!mIsActive)
                return;

            mIsActive = false;
            mOnDeactivateDelegate?.Invoke();
        }

        public void Update(float delta, Core.Compatibility.Math.Vector2D mousePosition)
        {
            if (mIsActive)
            {
                // Fires once per Update while active. Only the position reaches handlers; the
                // delta is not passed on.
                mOnIsActiveDelegate?.Invoke(this, new MouseActionEventArgs(mousePosition));
            }
        }

        /// <summary>
        /// The online client's form: raises OnIsActive with no pointer offset and the frame's delta.
        /// </summary>
        public void Update(float delta)
        {
            if (mIsActive)
            {
                // The drag offset is always Vector2D.Zero here; only the delta differs between
                // calls.
                mOnIsActiveDragDelegate?.Invoke(this, new DragEventArgs(Core.Compatibility.Math.Vector2D.Zero, delta));
            }
        }

        public void Dispose()
        {
        }

        event EventHandler<DragEventArgs> Interfaces.Input.Keyboard.IKeyObserver.OnIsActive
        {
            // Synchronized makes add and remove lock on this instance, so subscriptions made from
            // several threads do not overwrite each other's change to the delegate field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnIsActiveDragDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnIsActiveDragDelegate -= value; }
        }

        public event EventHandler<MouseActionEventArgs> OnIsActive
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnIsActiveDelegate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnIsActiveDelegate -= value;
            }
        }

        public event Action OnActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnActivateDelegate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnActivateDelegate -= value;
            }
        }

        public event Action OnDeactivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnDeactivateDelegate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnDeactivateDelegate -= value;
            }
        }
    }
}
