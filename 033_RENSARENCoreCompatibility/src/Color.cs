using System;

namespace RENSAREN.Core.Compatibility
{
    /// <summary>
    /// RGBA colour with float channels from 0 to 1, free of the engine so game logic and settings can
    /// hold it; the Unity side converts it with ToUnity. A reference type: a null colour means "none".
    /// </summary>
    public class Color
    {
        public float R { get; set; }

        public float G { get; set; }

        public float B { get; set; }

        public float A { get; set; }

        /// <summary>
        /// Black and opaque, so a colour read without its alpha is still visible.
        /// </summary>
        public Color()
        {
            A = 1;
        }

        public static Color CreateFromFloat(float r, float g, float b, float a)
        {
            return new Color { R = r, G = g, B = b, A = a };
        }

        /// <summary>
        /// Channels from 0 to 255, as in (255, 108, 18); the colour is opaque.
        /// </summary>
        public static Color CreateFromBytes(byte r, byte g, byte b)
        {
            return CreateFromFloat(r / 255.0f, g / 255.0f, b / 255.0f, 1);
        }

        /// <summary>
        /// Reads 0xRRGGBB, as in 0xFFAC26; the colour is opaque.
        /// </summary>
        public static Color CreateFromHex(int rgb)
        {
            return CreateFromBytes((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
        }

        /// <summary>
        /// Channel by channel, alpha included; t is clamped to 0..1, so 0 gives a and 1 gives b.
        /// </summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = System.Math.Max(0f, System.Math.Min(1f, t));
            return CreateFromFloat(a.R + (b.R - a.R) * t, a.G + (b.G - a.G) * t, a.B + (b.B - a.B) * t, a.A + (b.A - a.A) * t);
        }

        /// <summary>
        /// The NGUI colour tag of the RGB channels, as "[FFAC26]"; each channel is clamped to 0..1
        /// and rounded, so CreateFromHex(0xFFAC26) gives "[FFAC26]" back. Alpha is left out.
        /// </summary>
        public string ToNGUI()
        {
            return string.Format("[{0:X2}{1:X2}{2:X2}]", ToByte(R), ToByte(G), ToByte(B));
        }

        private static int ToByte(float channel)
        {
            return (int)System.Math.Round(System.Math.Max(0f, System.Math.Min(1f, channel)) * 255.0f);
        }

        public override string ToString()
        {
            return string.Format("RGBA({0}, {1}, {2}, {3})", R, G, B, A);
        }

        public static Color Red { get { return CreateFromFloat(1, 0, 0, 1); } }
        public static Color Green { get { return CreateFromFloat(0, 1, 0, 1); } }
        public static Color Blue { get { return CreateFromFloat(0, 0, 1, 1); } }
    }
}
