/*
 * Describes the on-screen glyph binding for one action: its action id, its localization key, which
 * controller family it applies to, and an optional visibility predicate.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System;
    using System.Linq;

    public class GlyphBinding
    {
        public GlyphBinding(int id, string localizationId, Func<bool> visibilityPredicate = null, GlyphAvailability availability = GlyphAvailability.All)
        {
            this.ActionId = id;
            this.LocalizationId = localizationId;
            this.Availability = availability;
            this.VisibilityPredicate = visibilityPredicate;
        }

        public int ActionId;
        public string LocalizationId;
        public GlyphAvailability Availability;
        public Func<bool> VisibilityPredicate;

        /// <summary>
        /// All is shown for every controller. GamepadOnly is shown only when the last controller
        /// was a joystick, and KeyboardOnly only when it was mouse or keyboard; any other value
        /// returns false.
        /// </summary>
        public bool IsAvailable(IInputManager inputManager)
        {
            if (Availability == GlyphAvailability.All) return true;

            var glyphOnlyForGamepad = inputManager.LastControllerWasJoystick() && Availability == GlyphAvailability.GamepadOnly;
            var glyphOnlyForKeyboard = inputManager.LastControllerWasMouseOrKeyboard() && Availability == GlyphAvailability.KeyboardOnly;

            return glyphOnlyForGamepad || glyphOnlyForKeyboard;
        }

        /// <summary>
        /// Checks whether given input binding is currently visible.
        /// </summary>
        public bool IsVisible()
        {
            // Without a predicate the binding counts as visible; the predicate runs again on every
            // call.
            return VisibilityPredicate == null || VisibilityPredicate();
        }
    }
}
