using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility
{
    /// <summary>
    /// Provides safe handling of stacks via the IDisposable interface without the need to call pop manually.
    /// Usage: Instead of typing stack.Push(X)/stack.Pop(), use using(stack.AutoPush(X))
    /// </summary>
    public static class StackExtensions
    {
        /// <summary>
        /// Please refer to class description.
        /// </summary>
        public static IDisposable AutoPush<T>(this Stack<T> destination, T item)
        {
            // Disposing pops exactly once, and Pop removes whatever is on top, so nested scopes
            // must be disposed in reverse order.
            destination.Push(item);
            return new AutoDisposable(() => destination.Pop());
        }
    }
}
