using System;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
    /// <summary>
    /// An animator with an additional concept of a generic "from" and "to" value.
    /// It interpolates between the from and to values
    /// based on the relative time.
    /// </summary>
    /// <typeparam name="T">The type for which this animator should work, e.g. a Vector3.</typeparam>
    public class FromToAnimator<T> : RelativeTimeAnimator
    {
        /// <summary>
        /// Simple animator for variables.
        /// </summary>
        /// <param name="updateDispatcher">Dispatcher that steps the animation.</param>
        /// <param name="action">The action which shall be called during animation.</param>
        /// <param name="from">Start value.</param>
        /// <param name="to">End value.</param>
        /// <param name="interpolator">Interpolation function.</param>
        /// <param name="duration">Duration of the animation.</param>
        /// <remarks>All parameters are required!</remarks>
        public FromToAnimator(IUpdateDispatcher updateDispatcher, Action<T> action, T from, T to, float duration, Func<T, T, float, T> interpolator)
            : base(duration, t => action(interpolator(from, to, t)), updateDispatcher)
        {
            // Start and end are captured once at construction, so later changes to the source
            // values are not seen.
        }

        /// <summary>
        /// Simple animator for variables that need update on animation.
        /// </summary>
        /// <param name="updateDispatcher">Dispatcher that steps the animation.</param>
        /// <param name="action">The action which shall be called during animation.</param>
        /// <param name="from">Provider for start value.</param>
        /// <param name="to">Provider for end value.</param>
        /// <param name="interpolator">Interpolation function.</param>
        /// <param name="duration">Duration of the animation.</param>
        /// <remarks>All parameters are required!</remarks>
        public FromToAnimator(IUpdateDispatcher updateDispatcher, Action<T> action, Func<T> from, Func<T> to, float duration, Func<T, T, float, T> interpolator)
            : base(duration, t => action(interpolator(from(), to(), t)), updateDispatcher)
        {
            // The providers are called on every step, so the animation follows a moving start or
            // target.
        }
    }
}
