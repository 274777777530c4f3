using System;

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
        /// <param name="action">The action which shall be called during animation.</param>
        /// <param name="from">Start value.</param>
        /// <param name="to">End value.</param>
        /// <param name="interpolator">Interpolation function.</param>
        /// <param name="duration">Duration of the animation.</param>
        /// <remarks>All parameters are required!</remarks>
        public FromToAnimator(Action<T> action, T from, T to, Func<T, T, float, T> interpolator, float duration)
        {
            // Start and end are captured once at construction, so later changes to the source
            // values are not seen.
            Action<float> animationDelegate = t => action(interpolator(from, to, t));

            // CurveType is read during construction, so only its value at that moment shapes the
            // animation.
            Initialize(ConcreteAnimation.CreateAnimation(duration, animationDelegate, CurveType));
        }

        /// <summary>
        /// Simple animator for variables that need update on animation.
        /// </summary>
        /// <param name="action">The action which shall be called during animation.</param>
        /// <param name="from">Provider for start value.</param>
        /// <param name="to">Provider for end value.</param>
        /// <param name="interpolator">Interpolation function.</param>
        /// <param name="duration">Duration of the animation.</param>
        /// <remarks>All parameters are required!</remarks>
        public FromToAnimator(Action<T> action, Func<T> from, Func<T> to, Func<T, T, float, T> interpolator, float duration)
        {
            // The providers are called on every step, so the animation follows a moving start or
            // target.
            Action<float> animationDelegate = t => action(interpolator(from(), to(), t));

            Initialize(ConcreteAnimation.CreateAnimation(duration, animationDelegate, CurveType));
        }
    }
}
