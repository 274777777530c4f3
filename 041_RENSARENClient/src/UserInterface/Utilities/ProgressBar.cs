using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Binding helpers for ILogicProgressbar.
    /// </summary>
    public static class ProgressBar
    {
        /// <summary>
        /// Provides a binding that sets the value of the bar
        /// </summary>
        /// <param name="progressbar">The <see cref="ILogicProgressbar"/> to manipulate over the returned delegate.</param>
        /// <returns>The binding that requires a single <see cref="Single"/> argument.</returns>
        public static Action<float> Value(this ILogicProgressbar progressbar)
        {
            // The value is passed through without clamping.
            return v => progressbar.Value = v;
        }
    }
}
