/*
 * Converts the game-side Color into forms the UI uses: a six-digit hex string, an NGUI colour tag,
 * or a UnityEngine.Color with its own or a given alpha. It also swaps only the alpha of an
 * existing UnityEngine.Color.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class ColorExtensions
    {
        public static string ToHex(this Color self)
        {
            // Each channel is clamped to 0..1, scaled to 0..255 and truncated. For example, R 0.5
            // gives 127, written "7F", and R 1.2 clamps to 1, giving "FF". Alpha is left out.
            int red = (int)(Math.Clamp(self.R, 0.0f, 1.0f) * 255.0f);
            int green = (int)(Math.Clamp(self.G, 0.0f, 1.0f) * 255.0f);
            int blue = (int)(Math.Clamp(self.B, 0.0f, 1.0f) * 255.0f);
            return String.Format("{0:X2}{1:X2}{2:X2}", red, green, blue);
        }

        public static UnityEngine.Color ToUnity(this Color self)
        {
            return new UnityEngine.Color(self.R, self.G, self.B, self.A);
        }

        public static UnityEngine.Color ToUnity(this Color self, float alpha)
        {
            return new UnityEngine.Color(self.R, self.G, self.B, alpha);
        }

        public static string ToNGUI(this Color self)
        {
            // Wraps the hex in square brackets, e.g. "[FF7F00]", the inline colour tag form NGUI
            // reads in label text.
            return String.Format("[{0}]", self.ToHex());
        }

        public static UnityEngine.Color Alpha(this UnityEngine.Color self, float alpha)
        {
            return new UnityEngine.Color(self.r, self.g, self.b, alpha);
        }
    }

}
