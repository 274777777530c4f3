/*
 * Extension methods that return setter delegates for checkbox and radio-button properties. When
 * invoked, each delegate assigns the passed text, checked state or background colour to the
 * captured element. Unlike the setters in Element, these run no validity check first.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class Checkbox
    {
        public static System.Action<string> Text(this ILogicCheckbox checkbox)
        {
            return v => checkbox.Text = v;
        }
        public static System.Action<string> Text(this ILogicRadioButton checkbox)
        {
            return v => checkbox.Text = v;
        }
        public static System.Action<bool> Value(this ILogicCheckbox checkbox)
        {
            return v => checkbox.Value = v;
        }
        public static System.Action<Color> BackgroundColor(this ILogicCheckbox checkbox)
        {
            return v => checkbox.BackgroundColor = v;
        }
    }
}
