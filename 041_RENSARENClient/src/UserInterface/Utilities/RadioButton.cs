using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Color binding helpers for ILogicRadioButton.
    /// </summary>
    public static class RadioButton
    {
        /// <summary>
        /// Provides a binding that sets the background color of the passed <see cref="ILogicRadioButton"/>.
        /// </summary>
        /// <param name="button">The <see cref="ILogicRadioButton"/> to manipulate over the returned delegate.</param>
        /// <returns>The binding that requires a single <see cref="Color"/> argument.</returns>
        public static Action<Color> BackgroundColor(this ILogicRadioButton button)
        {
            // Sets the background color each time the bound value changes.
            return v => button.BackgroundColor = v;
        }

        /// <summary>
        /// Provides a binding that sets the text color of the passed <see cref="ILogicRadioButton"/>.
        /// </summary>
        /// <param name="button">The <see cref="ILogicRadioButton"/> to manipulate over the returned delegate.</param>
        /// <returns>The binding that requires a single <see cref="Color"/> argument.</returns>
        public static Action<Color> TextColor(this ILogicRadioButton button)
        {
            // Sets the text color each time the bound value changes.
            return v => button.TextColor = v;
        }
    }
}
