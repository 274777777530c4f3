/*
 * Reports the mouse position and window size as 2D vectors, plus an IsValid flag.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityWindowUtility
    {
        Vector2D MousePosition { get; }
        Vector2D WindowSize { get; }

        bool IsValid { get; }
    }
}
