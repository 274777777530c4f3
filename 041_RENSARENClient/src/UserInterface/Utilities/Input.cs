using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Binding helpers for ILogicInput elements.
    /// </summary>
    public static class Input
    {
        /// <summary>
        /// Provides an Action that sets the text of the passed <see cref="ILogicInput"/>.
        /// </summary>
        /// <param name="self">The object that should be wrapped.</param>
        /// <returns>A delegate that sets the received string as the object's text.</returns>
        public static Action<string> Text(this ILogicInput self)
        {
            // The string is assigned as given, including null or empty values.
            return s => self.Text = s;
        }
    }
}
