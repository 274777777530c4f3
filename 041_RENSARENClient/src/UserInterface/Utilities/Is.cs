using System;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Readability extension. This class provides common used condition delegates as a extension, giving a more readable and understandable syntax.
    /// </summary>
    public static class Is<T>
    {
        /// <summary>
        /// Gets a condition that indicates a non-default value for the passed generic type <typeparamref name="T"/>.
        /// </summary>
        /// <value>The <see cref="Func{T, TResult}"/>.</value>
        public static Func<T, bool> NotNull { get { return v => !Equals(v, default(T)); } }

        /// <summary>
        /// Gets a condition that simply wraps <see cref="NotNull"/> into a <see cref="Predicate{T}"/> thus making it interoperateable.
        /// </summary>
        /// <value>The <see cref="Predicate{T}"/>.</value>
        public static Predicate<T> NotNullPredicate { get { return v => !Equals(v, default(T)); } }

        /// <summary>
        /// Gets a condition that indicates a default value for the passed generic type <typeparamref name="T"/>
        /// </summary>
        /// <value>The <see cref="Func{T, TResult}"/>.</value>
        public static Func<T, bool> Null { get { return v => Equals(v, default(T)); } }

        /// <summary>
        /// Gets a condition that simply wraps <see cref="Null"/> into a <see cref="Predicate{T}"/> thus making it interoperateable.
        /// </summary>
        /// <value>The <see cref="Predicate{T}"/>.</value>
        public static Predicate<T> NullPredicate { get { return v => Equals(v, default(T)); } }
    }

    /// <summary>
    /// Non-generic conditions for bool and string values.
    /// </summary>
    public static class Is
    {
        /// <summary>
        /// Gets a condition that indicates a true/positive value.
        /// </summary>
        /// <value>The <see cref="Predicate{T}"/>.</value>
        public static Predicate<bool> True { get { return v => v; } }

        /// <summary>
        /// Gets a condition that indicates a non-empty string value.
        /// </summary>
        /// <value>The <see cref="Func{T, TResult}"/>.</value>
        public static Func<string, bool> StringNotEmpty { get { return v => !string.IsNullOrEmpty(v); } }

        /// <summary>
        /// Gets a condition that simply wraps <see cref="StringNotEmpty"/> into a <see cref="Predicate{T}"/> thus making it interoperateable.
        /// </summary>
        /// <value>The <see cref="Predicate{T}"/>.</value>
        public static Predicate<string> StringNotEmptyPredicate { get { return v => !string.IsNullOrEmpty(v); } }

        /// <summary>
        /// Gets a condition that indicates a non-empty and not just containing spaces and non-null string value.
        /// </summary>
        /// <value>The <see cref="Func{T, TResult}"/>.</value>
        public static Func<string, bool> StringNotEmptyWhitespace { get { return v => v != null && !string.IsNullOrEmpty(v.Trim()); } }

        /// <summary>
        /// Gets a condition that indicates a false/negative value.
        /// </summary>
        /// <value>The <see cref="Predicate{T}"/>.</value>
        public static Predicate<bool> False { get { return v => !v; } }
        /// <summary>
        /// Gets a condition that indicates a equality to the passed value for the generic type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Type of the value that should indicate equality when passed as the single argument to the returned condition delegate.</typeparam>
        /// <param name="expected">The expected value that should indicate equality when passed as the single argument to the returned condition delegate.</param>
        /// <returns>The <see cref="Func{T, TResult}"/>.</returns>
        public static Func<T, bool> EqualTo<T>(T expected)
        {
            // Uses object.Equals, so value types are boxed, and two nulls compare as equal.
            return v => Equals(v, expected);
        }

        /// <summary>
        /// Gets a condition that indicates a not equal state to the passed value for the generic type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Type of the value that should indicate not equal state when passed as the single argument to the returned condition delegate.</typeparam>
        /// <param name="expected">The value that should indicate not equal state when passed as the single argument to the returned condition delegate.</param>
        /// <returns>The <see cref="Func{T, TResult}"/>.</returns>
        public static Func<T, bool> NotEqualTo<T>(T expected)
        {
            // Same comparison as EqualTo, with the result negated.
            return v => !Equals(v, expected);
        }
    }
}
