using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    /// <summary>
    /// Provide position, previous position and enabled/ disabled state on a touch input (e.g. <see cref="UnityEngine.Touch"/>)
    /// </summary>
    public interface ITouchMetrics
    {
        /// <summary>
        /// Current minus previous position gives the frame movement.
        /// </summary>
        Vector2D CurrentPosition { get; }
        Vector2D PreviousPosition { get; }
        /// <summary>
        /// Goes false once the touch is disabled.
        /// </summary>
        bool Enabled { get; }
    }
}
