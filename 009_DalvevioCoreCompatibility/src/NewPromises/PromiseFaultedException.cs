using System;

namespace Dalvevio.Core.Compatibility.NewPromises
{
    /// <summary>
    /// Represents a promise operation failure.
    /// </summary>
    public sealed class PromiseFaultedException : Exception
    {
        /// <summary>
        /// Internal, so only this assembly can raise it; others only catch it.
        /// </summary>
        internal PromiseFaultedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
