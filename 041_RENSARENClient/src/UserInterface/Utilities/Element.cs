/*
 * Extension methods that return setter delegates for common element properties: visibility,
 * enabled state, scale, colour, text, position, panel depth and alpha. They are meant to be handed
 * to bindings. Each delegate runs CheckElement every time it fires, not only once at creation. So
 * a binding that fires after its element was disposed logs an error and skips the assignment
 * instead of writing to the element.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class Element
    {
        public static Action<bool> Visible(this ILogicElement element)
        {
            return v =>
            {
                // The element is passed twice because it is both the source of the validity flag
                // and the name used in the log message.
                if (CheckElement(element, element))
                    element.Visible = v;
            };
        }

        public static Action<bool> Enabled(this ILogicElement element)
        {
            return v =>
            {
                if (CheckElement(element, element))
                    element.IsEnabled = v;
            };
        }

        public static Action<float> Scale(this ILogicElement element)
        {
            return v =>
            {
                if (CheckElement(element, element))
                    element.Scale = v;
            };
        }
        public static Action<Color> Color(this ILogicColoredElement element)
        {
            return v =>
            {
                if (CheckElement(element, element))
                    element.Color = v;
            };
        }
        public static Action<string> Text(this ILogicTextProvider element)
        {
            return v =>
            {
                if (CheckElement(element, element))
                    element.Text = v;
            };
        }
        /// <summary>
        /// The term is translated with the number as its argument on every update, so the text
        /// follows the localisation in effect at that moment.
        /// </summary>
        public static Action<int> TranslatedNumber(this ILogicTextProvider element, string term)
        {
            return v =>
            {
                if (CheckElement(element, element))
                    element.Text = LocalizationManager.Instance.TranslateText(term, v);
            }; 
        }

        public static Action<Vector3> LocalPosition(this ILogicElement element)
        {
            return v =>
            {
                if(CheckElement(element, element))
                    element.LocalPosition = v;
            };
        }

        /// <summary>
        /// Returns true only when the element is non-null and reports IsValid. Otherwise it logs an
        /// error naming the element and returns false.
        /// </summary>
        private static bool CheckElement(IValidProvider panel, INameProvider name)
        {
            var isValid = panel != null && panel.IsValid;
            if(!isValid)
                Logger.Error("Element {0} has already been disposed, but is accesssed by binding",name.Name);
            return isValid;
        }

        /// <summary>
        /// Panel depth and alpha get the same per-call validity check as the element setters above.
        /// </summary>
        public static Action<int> Depth(this ILogicPanel panel)
        {
            return depth =>
            {
                if(CheckElement(panel, panel))
                    panel.Depth = depth;
            };
        }
        public static Action<float> Alpha(this ILogicPanel panel)
        {
            return alpha =>
            {
                if (CheckElement(panel, panel))
                    panel.Alpha = alpha;
            };
        }
    }
}
