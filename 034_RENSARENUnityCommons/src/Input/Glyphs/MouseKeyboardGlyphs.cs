/*
 * Asset holding the glyph lists for keyboard and mouse. Keyboard lookups go by numeric element id
 * through GetGlyph, and mouse lookups go by element name through GetGlyphByName. Both return the
 * first match's sprite for the axis range, or null.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Compatibility.Coverage;
    using Rewired;
    using UnityEngine;

    [IgnoreForCoverage]
    [CreateAssetMenu(menuName = "QUATAZA/MouseKeyboardGlyphs")]
    public class MouseKeyboardGlyphs : ScriptableObject
    {
        [SerializeField]
        public ControllerEntry Keyboard;
        [SerializeField]
        public ControllerEntry Mouse;

        [System.Serializable]
        public class ControllerEntry
        {
            public string Name;
            public List<GlyphEntry> Glyphs = new List<GlyphEntry>();

            public Sprite GetGlyph(int elementIdentifierId, AxisRange axisRange)
            {
                if (this.Glyphs == null) return null;

                for (int i = 0; i < this.Glyphs.Count; i++)
                {
                    // The first entry with a matching id decides; duplicates further down are
                    // never used.
                    if (this.Glyphs[i] != null && this.Glyphs[i].ElementIdentifierId == elementIdentifierId)
                    {
                        return this.Glyphs[i].GetGlyph(axisRange);
                    }
                }
                return null;
            }

            public Sprite GetGlyphByName(string name, AxisRange axisRange)
            {
                if (this.Glyphs == null) return null;

                // String.Equals compares ordinally and is case-sensitive, so glyph names must
                // equal Rewired's element identifier names exactly.
                var glyphEntry = this.Glyphs.FirstOrDefault(p => p.Name.Equals(name));
                if (glyphEntry != null)
                {
                    return glyphEntry.GetGlyph(axisRange);
                }
                return null;
            }
        }
    }
}
