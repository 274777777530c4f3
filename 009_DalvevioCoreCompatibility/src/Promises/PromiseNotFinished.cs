/*
 * Thrown when a promise's value or error is read before it completes, or when waiting on it times
 * out.
 */
using System;

namespace Dalvevio.Core.Compatibility.Promises
{
    public class PromiseNotFinished : Exception
    {
        public PromiseNotFinished() : base("Promise hasn't finished yet!")
        {
        }

        public PromiseNotFinished(string message) : base(message)
        {
        }

    }
}
