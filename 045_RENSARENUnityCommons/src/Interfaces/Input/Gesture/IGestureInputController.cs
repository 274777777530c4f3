using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    /// <summary>
    /// Update multiple <see cref="IGestureHandler"/> implementations with input emitted by an <see cref="IInputController"/>.
    /// Dispose entails setting <see cref="Enabled"/> to false
    /// </summary>
    public interface IGestureInputController : IDisposable
    {
        /// <summary>
        /// Disabled controllers are expected to ignore touches.
        /// </summary>
        bool Enabled { get; set; }
        /// <summary>
        /// The value passed is the time step, as with the other update methods.
        /// </summary>
        void ProcessTouches(float time);
        /// <summary>
        /// Looks up a registered handler by its gesture name.
        /// </summary>
        IGestureHandler this[string name] { get; }
    }
}
