/*
 * Result of a glyph lookup: action id, sprite and whether the action is held.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using UnityEngine;

    public class GlyphInfo
    {
        public int GameActionId;
        public Sprite Sprite;
        public bool IsHoldKey;
    }
}
