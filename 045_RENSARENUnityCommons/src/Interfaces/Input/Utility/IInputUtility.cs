/*
 * Wraps raw input queries: current touches, mouse wheel and position, mouse button and key press
 * or release, and inch-to-pixel conversion.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Input.Utility
{
    public interface IInputUtility
    {
        IEnumerable<TouchData> CurrentTouches { get; }

        float ConvertInchToPixels(float inch);
        float MouseWheelAmount { get; }
        Vector2D MousePosition { get; }
        /// <summary>
        /// Mouse buttons are addressed by an int index, and keys by Unity KeyCode.
        /// </summary>
        bool IsMouseButtonPressed(int buttonIndex);
        bool IsMouseButtonReleased(int buttonIndex);

        bool IsKeyPressed(KeyCode keyCode);
        bool IsKeyReleased(KeyCode keyCode);
    }
}
