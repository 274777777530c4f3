/*
 * Serializable glyph record for one controller element: a base sprite plus optional sprites for
 * the positive and negative halves of an axis.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using Core.Compatibility.Coverage;
    using Rewired;
    using UnityEngine;

    [System.Serializable]
    public class GlyphEntry
    {
        public string Name;
        public int ElementIdentifierId;
        public Sprite Glyph;
        /// <summary>
        /// Glyph for axis with positive range.
        /// </summary>
        public Sprite GlyphPos;
        /// <summary>
        /// Glyph for axis with negative range.
        /// </summary>
        public Sprite GlyphNeg;

        public Sprite GetGlyph(AxisRange axisRange)
        {
            // Positive and Negative fall back to the base Glyph when their own sprite is unset.
            // Full always uses Glyph, and any other range yields null.
            switch (axisRange)
            {
                case AxisRange.Full:
                    return Glyph;
                case AxisRange.Positive:
                    return GlyphPos != null ? GlyphPos : Glyph;
                case AxisRange.Negative:
                    return GlyphNeg != null ? GlyphNeg : Glyph;
            }
            return null;
        }
    }
}
