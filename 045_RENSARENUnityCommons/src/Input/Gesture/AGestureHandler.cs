using System;
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    /// <summary>
    /// Provides a common basis for all GestureHandlers.
    /// </summary>
    public abstract class AGestureHandler : IGestureHandler
    {
        /// <summary>
        /// Invoked whenever a gesture is recognized.
        /// </summary>
        protected EventHandler<DragEventArgs> OnGestureDelegate;

        /// <summary>
        /// Invoked whenever a gesture ended and no cancellation conditions are met.
        /// </summary>
        protected EventHandler<MouseActionEventArgs> OnGestureEndDelegate;

        /// <summary>
        /// Invoked whenever a gesture starts.
        /// </summary>
        protected EventHandler<MouseActionEventArgs> OnGestureStartDelegate;

        #region IGestureHandler Members
        /// <summary>
        /// Gets the gesture's name which is used for logging purposes.
        /// </summary>
        /// <value>
        /// The gesture name.
        /// </value>
        public abstract string Name { get; }

        /// <summary>
        /// Gets a value indicating whether gesture handling is still performed. If the gesture was cancelled, this is false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public abstract bool IsActive { get; }

        /// <summary>
        /// Updates gesture detection by one frame. Can be used to detect the beginning of a gesture that relies on the dT.
        /// </summary>
        /// <param name="dT">The dT.</param>
        public abstract void Update(float dT);

        /// <summary>
        /// Cancels gesture processing during a gesture.
        /// </summary>
        public abstract void Cancel();

        /// <summary>
        /// Invoked whenever a gesture is recognized.
        /// </summary>
        public event EventHandler<DragEventArgs> OnGesture
        {
            // Synchronized on an instance accessor locks this handler, so concurrent subscribers
            // cannot lose each other's handler when the delegate field is rebuilt by +=.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnGestureDelegate += value; }
            // Removal takes the same lock as add; an unsubscribe racing a subscribe on this
            // handler is serialized rather than overwriting it.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnGestureDelegate -= value; }
        }

        /// <summary>
        /// Invoked whenever a gesture ended and no cancellation conditions are met.
        /// </summary>
        public event EventHandler<MouseActionEventArgs> OnGestureEnd
        {
            // Same per-instance locking as OnGesture; subclasses raising OnGestureEndDelegate read
            // the field outside this lock, so they should copy it before the null check.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnGestureEndDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnGestureEndDelegate -= value; }
        }

        /// <summary>
        /// Invoked whenever a gesture starts.
        /// </summary>
        public event EventHandler<MouseActionEventArgs> OnGestureStart
        {
            // Locked like the other events, so start subscriptions made from several threads all
            // survive.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnGestureStartDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnGestureStartDelegate -= value; }
        }
        #endregion
    }
}
