/*
 * Handle returned by GlyphManager.Bind. Disposing it passes each delegate it was given back to the
 * glyph manager's Unbind, which removes both the glyph callback and any Rewired input delegate.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System;

    public class GlyphBindingCollection : IDisposable
    {
        private readonly GlyphBindingDelegate[] mGlyphBindingDelegates;
        private readonly IGlyphManager mGlyphManager;

        public GlyphBindingCollection(IGlyphManager glyphManager, GlyphBindingDelegate[] inputActions)
        {
            mGlyphManager = glyphManager;
            mGlyphBindingDelegates = inputActions;
        }

        public void Dispose()
        {
            foreach (var p in mGlyphBindingDelegates)
            {
                mGlyphManager.Unbind(p);
            }
        }
    }
}
