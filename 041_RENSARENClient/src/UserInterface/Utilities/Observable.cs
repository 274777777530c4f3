using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Helper/Extension class; provides methods for easy observable value handling.
    /// </summary>
    public static class Observable
    {
        /// <summary>
        /// Extension that disposes the value of the Observable if it is not null.
        /// </summary>
        /// <typeparam name="T">The disposable type of the Observable value.</typeparam>
        /// <param name="observable">The Observable whose value should be disposed.</param>
        public static void Dispose<T>(this IObservableValue<T> observable) where T : IDisposable
        {
            // Calls Dispose only when the value is not the default; it does not clear the
            // observable's value afterwards.
            if (!Equals(observable.Value, default(T)))
                observable.Value.Dispose();
        }

        /// <summary>
        /// Extension that returns an Action for setting the value of an Observable variable if it is called.
        /// </summary>
        /// <typeparam name="T">The type of Observable variable.</typeparam>
        /// <param name="variable">The Observable variable.</param>
        /// <returns>Returns an Action for setting the value of an Observable variable if it is called.</returns>
        public static Action<T> SetValue<T>(this IObservableVariable<T> variable)
        {
            // Returns a setter usable as a binding target, such as an event callback.
            return v => variable.Value = v;
        }

        /// <summary>
        /// Extension that sets the value of an Observable variable if action is called.
        /// </summary>
        /// <typeparam name="T">The type of Observable variable.</typeparam>
        /// <param name="variable">The Observable variable.</param>
        /// <param name="value">Value we want it to be set to.</param>
        /// <returns>An Action which sets the value of the Observable variable if action is called.</returns>
        public static Action Set<T>(this IObservableVariable<T> variable, T value)
        {
            // The value is captured once here; each call of the action writes that same value.
            return () => variable.Value = value;
        }
        /// <summary>
        /// Toggles an Observable variable.
        /// </summary>
        /// <param name="variable">The Observable variable.</param>
        /// <returns>An Action that sets an observable in contrast to its current value.</returns>
        public static Action ToggleValue(this IObservableVariable<bool> variable)
        {
            // Reads the current value at call time, so repeated calls alternate between true and
            // false.
            return () => variable.Value = !variable.Value;
        }
    }
}
