/*
 * Exception thrown when a legacy promise is set a second time, with a message describing what it
 * already held.
 */
using System;

namespace Dalvevio.Core.Compatibility.Promises
{
    public class PromiseAlreadySet : Exception
    {
        public PromiseAlreadySet(object promiseValue, Exception promiseException)
                : base(CreateMessage(promiseValue, promiseException))
        {
        }

        private static string CreateMessage(object promiseValue, Exception promiseException)
        {
            string message;

            // Both null gives the null message; a value alone gives "Value: 42" for 42; any
            // exception takes precedence over the value and prints its type name and message.
            if ((promiseValue == null) && (promiseException == null))
            {
                message = "Value or Exception was set to (null).";
            }
            else if (promiseException == null)
            {
                message = string.Format("Value: {0}", promiseValue);
            }
            else
            {
                message = string.Format("Exception: {0} {1}", promiseException.GetType().Name, promiseException.Message);
            }

            return string.Format("Promise was already set! {0}", message);
        }
    }
}
