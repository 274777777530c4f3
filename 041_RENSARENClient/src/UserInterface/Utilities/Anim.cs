/*
 * Builds small delegates that map an old and new value, or a bool, to animation values and
 * directions.
 */
using System;
using RENSAREN.Client.UserInterface.Animations;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class Anim
    {
        public static Func<bool, bool, T> Alternate<T>(T trueValue, T falseValue)
        {
            // The old value is ignored; only the new bool chooses the result.
            return (o, n) => n ? trueValue : falseValue;
        }

        /// <summary>
        /// Returns the new value minus the old one, for example old 3 and new 5 give 2.
        /// </summary>
        public static Func<int, int, int> Delta { get { return (o, n) => n - o; } }

        public static Func<bool, AnimationDirection> BoolToDirection()
        {
            return (v) => v ? AnimationDirection.Forward : AnimationDirection.Backward;
        }
    }
}
