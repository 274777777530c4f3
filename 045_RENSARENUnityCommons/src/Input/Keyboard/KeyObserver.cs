/*
 * Keeps an on/off flag that callers flip with ToggleOn and ToggleOff, and each flip raises the
 * matching activate or deactivate callback. While the flag is set, every Update call raises
 * OnIsActive with a zero displacement and the frame delta. Subscribers therefore get a per-frame
 * tick in the same DragEventArgs shape that mouse drags use. Subscribing and unsubscribing go
 * through synchronized accessors that change the three private delegate fields.
 */
using System;
using System.Runtime.CompilerServices;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public class KeyObserver : IModifyableKeyObserver
    {
        #region IModifyableKeyObserver Members

        public void ToggleOn()
        {
            // The flag is set before the callback runs, so an Update made from inside the handler
            // already sees the observer as active. The previous state is not checked, so calling
            // ToggleOn twice raises OnActivate twice.
            mIsActive = true;

            if(mOnActivateDelegate != null)
            {
                mOnActivateDelegate();
            }
        }

        public void ToggleOff()
        {
            mIsActive = false;

            if(mOnDeactivateDelegate != null)
            {
                mOnDeactivateDelegate();
            }
        }

        #endregion

        #region IKeyObserver Members

        public void Update(float delta)
        {
            if(mIsActive && mOnIsActiveDelegate != null)
            {
                // A key has no position, so the displacement is always Vector2D.Zero; only the
                // frame delta carries information.
                mOnIsActiveDelegate(this, new DragEventArgs(Vector2D.Zero, delta));
            }
        }

        public void Dispose()
        {
        }

        public event EventHandler<DragEventArgs> OnIsActive
        {
            // Synchronized locks the instance while the delegate is combined, so concurrent
            // subscriptions cannot overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnIsActiveDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnIsActiveDelegate -= value; }
        }

        public event Action OnActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnActivateDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnActivateDelegate -= value; }
        }

        public event Action OnDeactivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnDeactivateDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnDeactivateDelegate -= value; }
        }

        #endregion

        #region Fields

        private bool mIsActive;
        private EventHandler<DragEventArgs> mOnIsActiveDelegate;
        private Action mOnActivateDelegate;
        private Action mOnDeactivateDelegate;

        #endregion
    }
}
