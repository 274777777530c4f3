/*
 * Wraps a promise's stored error, reusing its message and keeping it as the inner exception.
 */
using System;

namespace Dalvevio.Core.Compatibility.Promises
{
    public class PromiseHasError : Exception
    {
        public PromiseHasError(Exception error)
                : base(error.Message, error)
        {
        }
    }
}
