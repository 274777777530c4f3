namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera
{
    /// <summary>
    /// How the camera moves; the two Fit modes differ only in which position they fall back to
    /// first.
    /// </summary>
    public enum CameraMovementType
    {
        /// <summary>
        /// Simple movement to a given position, which is basically the camera is just going to look at a specific target position within the world.
        /// </summary>
        MoveTo,
        /// <summary>
        /// Movement to a given position has been performed. The camera stays at the target position and follows further position updates of the corresponding entity.
        /// </summary>
        Follow,
        /// <summary>
        /// Tries to center the cameara onto source and target position if both are available; Falls back on source position if it is available; Falls back on target position if neither of them is available.
        /// </summary>
        FitOrTarget,
        /// <summary>
        /// Tries to center the cameara onto source and target position if both are available; Falls back on target position if it is available; Falls back on source position if neither of them is available.
        /// </summary>
        FitOrSource,
    }
}
