using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    /// <summary>
    /// Provide callbacks for encapsulated <see cref="ITouchMetrics"/> configurations to adopt to gesture input.
    /// These can take the form of mouse/ querty keyboard input or touch input
    /// </summary>
    public interface IGestureHandler
    {
        /// <summary>
        /// Get the name of this gesture
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Shows whether the current gesture is active
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Update gesture classification
        /// </summary>
        /// <param name="dT"></param>
        void Update(float dT);

        /// <summary>
        /// When <see cref="IsActive"/> was true, prevent <c>OnGestureEnd</c> from being called and
        /// set <see cref="IsActive"/> to false.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Fired each update while the gesture is active.
        /// </summary>
        event EventHandler<DragEventArgs> OnGesture;
        /// <summary>
        /// Suppressed by Cancel, so listeners cannot rely on an end event after every start.
        /// </summary>
        event EventHandler<MouseActionEventArgs> OnGestureEnd;
        event EventHandler<MouseActionEventArgs> OnGestureStart;
    }
}
