using System;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Conditions over an old value and a new value that decide when a trigger fires.
    /// </summary>
    public static class Trigger
    {
        /// <summary>
        /// Gets a condition that evaluates to true each time the value drops below a full number.
        /// </summary>
        /// <param name="max">The value the new value must not exceed.</param>
        /// <returns>True, if the new value is at most <paramref name="max"/> and its full number part is smaller than that of the old value.</returns>
        public static Func<float, float, bool> EachFullNumberSmaller(float max)
        {
            // The int cast truncates toward zero: going from 3.2 to 2.9 fires, going from 2.9 to
            // 2.1 does not, and values above max never fire.
            return (oldValue, newValue) => (newValue <= max) && ( (int) newValue < (int) oldValue );
        }

        /// <summary>
        /// Gets a condition that evaluates to true when overflows are initiated.
        /// </summary>
        /// <value>Returns true, if the oldValue is greater than the new value.</value>
        public static Func<float, float, bool> OnOverflow { get { return (oldValue, newValue) => oldValue > newValue; } }
        /// <summary>
        /// Gets a condition that evaluates to true, when the value is 0 or below.
        /// </summary>
        /// <value>True, if newValue is 0 or below.</value>
        public static Func<float, float, bool> IsNull { get { return (oldValue, newValue) => newValue <= 0; } }
    }
}
