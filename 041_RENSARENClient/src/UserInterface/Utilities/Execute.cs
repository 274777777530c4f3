/*
 * Wraps an action so it runs only for values that satisfy a predicate.
 */
using System;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public class Execute
    {
        public static Action<T> Conditional<T>(Action<T> action, Predicate<T> condition)
        {
            return v =>
            {
                if (condition(v)) action(v);
            };
        }
    }
}
