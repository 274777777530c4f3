/*
 * Converts the library's colour type to Unity's, with or without alpha, and rejects null with an
 * ArgumentException.
 */
using System;
using UnityEngine;
using Color = RENSAREN.Core.Compatibility.Color;

namespace RENSAREN.UnityCommons.Utilities
{
    public static class ColorExtensions
    {
        public static UnityEngine.Color ToUnity(this Color color)
        {
            if (color == null)
            {
                throw new ArgumentException("NULL passed as argument for color conversion");
            }

            // Unity's three-argument constructor sets alpha to 1, so any source alpha is dropped.
            return new UnityEngine.Color(color.R, color.G, color.B);
        }

        public static UnityEngine.Color ToUnityWithAlpha(this Color color)
        {
            if (color == null)
            {
                throw new ArgumentException("NULL passed as argument for color conversion");
            }
            return new UnityEngine.Color(color.R, color.G, color.B, color.A);
        }
    }
}
