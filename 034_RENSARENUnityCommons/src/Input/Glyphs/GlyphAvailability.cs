/*
 * Names which input devices a glyph applies to; All is zero and so the default value.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    public enum GlyphAvailability
    {
        All = 0,
        KeyboardOnly,
        GamepadOnly
    }
}
