/*
 * Serializable asset listing glyph sets per controller. Each ControllerEntry ties a
 * HardwareJoystickMap, a default flag and a list of GlyphEntry items, and GetGlyph resolves a
 * sprite for one controller element and axis range.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System.Collections.Generic;
    using Core.Compatibility.Coverage;
    using Rewired;
    using Rewired.Data.Mapping;
    using UnityEngine;

    [IgnoreForCoverage]
    [CreateAssetMenu(menuName = "QUATAZA/ControllerGlyphs")]
    public class ControllerGlyphs : ScriptableObject
    {
        [SerializeField]
        public List<ControllerEntry> Controllers = new List<ControllerEntry>();

        [System.Serializable]
        public class ControllerEntry
        {
            public string Name;
            public bool IsDefault;
            public HardwareJoystickMap Joystick;
            public List<GlyphEntry> Glyphs = new List<GlyphEntry>();

            public Sprite GetGlyph(int elementIdentifierId, AxisRange axisRange)
            {
                if (this.Glyphs == null) return null;

                // Linear scan in which the first non-null entry with a matching
                // ElementIdentifierId decides, even if its GlyphEntry yields null for the range,
                // so later duplicates are never reached.
                for (int i = 0; i < this.Glyphs.Count; i++)
                {
                    if (this.Glyphs[i] != null && this.Glyphs[i].ElementIdentifierId == elementIdentifierId)
                    {
                        return this.Glyphs[i].GetGlyph(axisRange);
                    }
                }
                return null;

            }
        }
    }
}
