/*
 * Extension methods that turn one colour property of a button into a setter delegate. Each method
 * captures the button and returns an Action<Color> that assigns its argument to that property when
 * invoked. The delegate can be handed to anything that pushes values into a callback, such as a
 * binding, without that code needing the button itself.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class Button
    {
        public static System.Action<Color> NormalColor(this ILogicButton button)
        {
            return v => button.NormalColor = v;
        }

        public static System.Action<Color> HoverColor(this ILogicButton button)
        {
            return v => button.HoverColor = v;
        }
        public static System.Action<Color> PressedColor(this ILogicButton button)
        {
            return v => button.PressedColor = v;
        }
        public static System.Action<Color> DisabledColor(this ILogicButton button)
        {
            return v => button.DisabledColor = v;
        }
        /// <summary>
        /// The background and text setters here take ILogicImageButton; the TextColor overload
        /// below covers ILogicButton.
        /// </summary>
        public static System.Action<Color> BackgroundColor(this ILogicImageButton button)
        {
            return v => button.BackgroundColor = v;
        }
        public static System.Action<Color> TextColor(this ILogicImageButton button)
        {
            return v => button.TextColor = v;
        }
        public static System.Action<Color> TextColor(this ILogicButton button)
        {
            return v => button.TextColor = v;
        }

    }
}
