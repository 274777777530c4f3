/*
 * Looks up button glyphs by game action id, binds delegates that receive them, and chooses which
 * player's glyphs apply. Bind hands back an IDisposable alongside the per-delegate Unbind.
 */
using System;

namespace RENSAREN.UnityCommons.Input.Glyphs
{
    public interface IGlyphManager
    {
        GlyphInfo GetGlyph(int gameActionId);

        void Update();

        IDisposable Bind(params GlyphBindingDelegate[] glyphBindingDelegates);

        void Unbind(GlyphBindingDelegate glyphBindingDelegate);

        void SetActivePlayer(int activePlayer);
    }
}
