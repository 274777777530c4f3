/*
 * Packs a Unity Color into one int as four RGBA bytes with red in the highest byte, and unpacks
 * such an int back into a Color.
 */
namespace RENSAREN.UnityCommons
{
    using UnityEngine;

    public static class ColorExtensions
    {
        public static int ToInt(this Color self)
        {
            // Each channel is scaled to 0..255 and truncated, not rounded, so 0.5 becomes 127
            // rather than 128.
            return ((byte)(self.r * 255.0f)) << 24
                | ((byte)(self.g * 255.0f)) << 16
                | ((byte)(self.b * 255.0f)) << 8
                | (byte)(self.a * 255.0f);
        }

        public static Color ToColor(this int self)
        {
            // An int masked with 0xFF000000 is widened to long, so red stays 0..255 even when the
            // sign bit is set; -1 unpacks to (1, 1, 1, 1).
            return new Color(
                ((self & 0xFF000000) >> 24) / 255.0f,
                ((self & 0x00FF0000) >> 16) / 255.0f,
                ((self & 0x0000FF00) >> 8) / 255.0f,
                ((self & 0x000000FF) >> 0) / 255.0f);
        }
    }
}
