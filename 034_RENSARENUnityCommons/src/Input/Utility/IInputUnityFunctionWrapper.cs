/*
 * Puts mouse, key, wheel, touch and UI-selection queries behind an interface.
 * IMouseButtonController.ProcessMouseClicks, for example, reads input through it.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input.Mouse;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Utility
{
    public interface IInputUnityFunctionWrapper
    {
        IMouseCursor MouseCursor { get; set; }

        IEnumerable<TouchData> CurrentTouches { get; }

        /// <summary>
        /// Converts a length in inches to pixels.
        /// </summary>
        float ConvertInchToPixels(float inch);

        bool IsMouseButtonPressed(int buttonIndex);

        bool IsMouseButtonReleased(int buttonIndex);

        bool IsKeyPressed(KeyCode keyCode);

        bool IsKeyReleased(KeyCode keyCode);

        float MouseWheelAmount { get; }

        Vector2D MousePosition { get; }

        /// <summary>
        /// IsUserInterfaceSelected and IsAnyKeyDown are the only queries here that are not tied to
        /// one button or key.
        /// </summary>
        bool IsUserInterfaceSelected();

        bool IsAnyKeyDown();
    }
}
