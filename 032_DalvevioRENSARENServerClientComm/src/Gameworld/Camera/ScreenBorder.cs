/*
 * Four float margins, one for each screen side, with named presets ranging from NONE (all zero) to
 * ALWAYS_MOVE (all one). Only the constructor sets the values, because the setters are private.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera
{
    public class ScreenBorder : IScreenBorder
    {
        public ScreenBorder()
        {
        }

        /// <summary>
        /// Arguments come in left, right, top, bottom order. For example, CLOSE_TARGETS gets top
        /// 0.35 and bottom 0.3.
        /// </summary>
        public ScreenBorder(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Bottom = bottom;
            Top = top;
        }

        public float Left { get; private set; }
        public float Right { get; private set; }
        public float Top { get; private set; }
        public float Bottom { get; private set; }
        public static ScreenBorder EDGE = new ScreenBorder(0.05f, 0.05f, 0.1f, 0.1f);
        public static ScreenBorder CLOSE_TARGETS = new ScreenBorder(0.3f, 0.3f, 0.35f, 0.3f);
        public static ScreenBorder SHOOTING = new ScreenBorder(0.1f, 0.1f, 0.15f, 0.1f);
        public static ScreenBorder NONE = new ScreenBorder(0, 0, 0, 0);
        public static ScreenBorder ALWAYS_MOVE = new ScreenBorder(1f, 1f, 1f, 1f);
    }
}
