using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.Input.Glyphs;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController
{
    /// <summary>
    ///     provides methods for creating usual ui elements
    /// </summary>
    public static class UIExtensions
    {
        /// <summary>
        ///     creates a default button glyph.  it's possible to create different glyphlike skill or attack glyph.
        /// </summary>
        /// <param name="gameActionId">game action of the glyph, xbox treats this specially and switches A for B when the replace action button is set to unity actions circle</param>
        /// <param name="glyphAnchor">parent of the glyph</param>
        /// <returns></returns>
        public static GlyphBindingDelegate CreateDefaultButtonGlyph(int gameActionId, RectTransform glyphAnchor)
        {
            // The view is created here rather than passed in, so each binding owns exactly one
            // glyph view.
            var glyphView = new GlyphImagePanelView();

            // worldPositionStays is false so the glyph takes its layout from the anchor instead of
            // keeping its old world position.
            glyphView.gameObject.transform.SetParent(glyphAnchor, false);
            // The lambda captures glyphView, so the binding keeps this view alive and updates only
            // it.
            return new GlyphBindingDelegate(gameActionId,
                glyphInfo => UpdateGlyph(glyphInfo, glyphView.gameObject, glyphView.Image));
        }

        /// <summary>
        ///     creates a default button glyph.  it's possible to create different glyphlike skill or attack glyph.
        /// </summary>
        /// <param name="gameActionId">game action of the glyph, xbox treats this specially and switches A for B when the replace action button is set to unity actions circle</param>
        /// <param name="glyphAnchor">parent of the glyph</param>
        /// <param name="updateAction">provides a custam update action to control the glyphview directly</param>
        /// <returns></returns>
        public static GlyphBindingDelegate CreateDefaultButtonGlyph(int gameActionId, RectTransform glyphAnchor,
            Action<GlyphInfo, GlyphImagePanelView> updateAction)
        {
            // Same as the overload above, but the caller decides how the view reacts to glyph
            // changes.
            var glyphView = new GlyphImagePanelView();

            glyphView.gameObject.transform.SetParent(glyphAnchor, false);
            return new GlyphBindingDelegate(gameActionId,
                glyphInfo => updateAction(glyphInfo, glyphView));
        }

        /// <summary>
        ///     Similar to CreateDefaultButtonGlyph(int gameActionId, RectTransform glyphAnchor, Action&lt;GlyphInfo, GlyphView&gt; updateAction),
        ///     but also returns the created glyph. It's simply, so these calls behave the same, no matter what mode the call is made.
        ///     The out parameter is also used to allow sharing contet in the lambda
        /// </summary>
        public static GlyphBindingDelegate CreateDefaultButtonGlyph(int gameActionId, RectTransform glyphAnchor,
            Action<GlyphInfo, GlyphImagePanelView> updateAction, out GlyphImagePanelView view)
        {
            // Same creation path as the other overloads, so callers get identical parenting and
            // binding behaviour.
            var glyphView = new GlyphImagePanelView();

            glyphView.gameObject.transform.SetParent(glyphAnchor, false);
            // Hands the view out so the caller and the update lambda share the same instance.
            view = glyphView;
            return new GlyphBindingDelegate(gameActionId,
                glyphInfo => updateAction(glyphInfo, glyphView));
        }

        /// <summary>
        ///     creates a default hold  glyph.  It gets filled when the button is held long enough
        /// </summary>
        /// <param name="gameActionId">game action of the glyph, xbox treats this specially and switches A for B when the replace action button is set to unity actions circle</param>
        /// <param name="glyphAnchor">parent of the glyph</param>
        /// <returns></returns>
        public static GlyphBindingDelegate CreateDefaultHoldGlyph(int gameActionId, RectTransform glyphAnchor)
        {
            // A hold panel view is used because its FillProgress image shows how long the button
            // has been held.
            var glyphView = new GlyphHoldPanelView();

            glyphView.gameObject.transform.SetParent(glyphAnchor, false);
            // The second delegate drives the fill; the first only swaps the sprite.
            return new GlyphBindingDelegate(gameActionId,
                glyphInfo => UpdateGlyph(glyphInfo, glyphView.gameObject, glyphView.Image),
                (duration, maxDuration) => UpdateHoldGlyphDisplay(glyphView, duration, maxDuration));
        }

        private static void UpdateGlyph(GlyphInfo glyphInfo, GameObject gameObject, Image glyphView)
        {
            // A missing glyph or sprite hides the whole glyph object instead of showing an empty
            // image.
            if (glyphInfo == null || glyphInfo.Sprite == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // The sprite is assigned before activation so the glyph never appears with the
                // previous sprite.
                glyphView.sprite = glyphInfo.Sprite;
                gameObject.SetActive(true);
            }
        }

        private static void UpdateHoldGlyphDisplay(GlyphHoldPanelView glyphView, float duration, float maxDuration)
        {
            // fillAmount expects 0 to 1, e.g. 0.5s held of a 2s hold gives 0.25; a maxDuration of
            // 0 divides by zero.
            glyphView.FillProgress.fillAmount = duration / maxDuration;
        }
    }
}
