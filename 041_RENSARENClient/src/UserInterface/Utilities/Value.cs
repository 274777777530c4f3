using System;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Small functions for combining and choosing values.
    /// </summary>
    public static class Value
    {
        /// <summary>
        /// Provides a function that returns its boolean argument combined with the specified expression.
        /// </summary>
        /// <param name="otherExpression">The value to combine with.</param>
        /// <returns>A function returning true if both its argument and <paramref name="otherExpression"/> are true.</returns>
        public static Func<bool, bool> And(bool otherExpression)
        {
            // otherExpression is captured once when the function is created, not evaluated again
            // on each call.
            return v => v && otherExpression;
        }

        /// <summary>
        /// Provides a function that returns <paramref name="trueValue"/> or <paramref name="falseValue"/> depending on its boolean argument.
        /// </summary>
        /// <typeparam name="T">Type of the returned values.</typeparam>
        /// <param name="trueValue">Value returned for true.</param>
        /// <param name="falseValue">Value returned for false.</param>
        /// <returns>A function selecting one of the two values.</returns>
        public static Func<bool, T> Alternate<T>(T trueValue, T falseValue)
        {
            // Both values are captured when the function is created.
            return v => v ? trueValue : falseValue;
        }
    }
}
