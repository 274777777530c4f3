namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera
{
    /// <summary>
    /// Represents a border of the screen, which can
    /// be used to check if a given entity is at or near
    /// a border presented by this border.
    /// </summary>
    public interface IScreenBorder
    {
        /// <summary>
        /// The left side of the border. This is the tile position of the leftmost tile to display.
        /// </summary>
        float Left { get; }

        /// <summary>
        /// The right side of the border. This is the tile position of the rightmost tile to display.
        /// </summary>
        float Right { get; }

        /// <summary>
        /// The top side of the border. This is the tile position of the topmost tile to display.
        /// </summary>
        float Top { get; }

        /// <summary>
        /// The bottom side of the border;. This is the tile position of the bottommost tile to display.
        /// </summary>
        float Bottom { get; }
    }
}
