/*
 * Resolves the sprite to show for a game action from the player's current Rewired mappings. Both
 * glyph assets are loaded from Resources when the object is built. GetGlyph takes the controller
 * path for joysticks and consoles, and the mouse-and-keyboard path otherwise. The controller path
 * finds the mapped element, then the ControllerEntry matching the hardware GUID, with the default
 * entry as fallback; keyboard glyphs are looked up by key code and mouse glyphs by element name.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System.Linq;
    using Dalvevio.Unity;
    using Rewired;
    using Rewired.Data.Mapping;
    using UnityEngine;

    public class GlyphResources
    {
        private const int ZOOM_REWIRED_ACTION_ID = 233;

        private readonly ControllerGlyphs mControllerGlyphs;
        private readonly MouseKeyboardGlyphs mMouseKeyboardGlyphs;

        /// <summary>
        /// Hardware GUIDs used in place of the active joystick's GUID on the PS4 and XboxOne
        /// runtime platforms.
        /// </summary>
        private System.Guid mXboxOneController = new System.Guid("19002688-7406-4f4a-8340-8d25335406c8");
        private System.Guid mPS4Controller = new System.Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");

        public GlyphResources()
        {
            // Both assets must sit under a Resources folder with exactly these names, or
            // Resources.Load returns null and the fields stay null.
            mControllerGlyphs = Resources.Load<ControllerGlyphs>("ControllerGlyphs");
            mMouseKeyboardGlyphs = Resources.Load<MouseKeyboardGlyphs>("MouseKeyboardGlyphs");
        }

        private ControllerGlyphs.ControllerEntry GetControllerById(System.Guid joystickGuid)
        {
            // Takes the first entry whose joystick map GUID matches; entries without a map are
            // skipped.
            return mControllerGlyphs.Controllers.FirstOrDefault(p => p.Joystick != null && p.Joystick.Guid == joystickGuid);
        }

        private ControllerGlyphs.ControllerEntry GetDefaultController()
        {
            // When several entries are flagged IsDefault, the first in list order wins.
            return mControllerGlyphs.Controllers.FirstOrDefault(p => p.IsDefault);
        }

        ///<summary>
        /// Get glyph for provided action from mouse or keyboard mapping
        ///</summary>
        public Sprite GetMouseOrKeyboardSprite(Player player, int actionId)
        {
            var mouseSprite = GetMouseSprite(player, actionId);
            // Seeing any mouse sprite takes precedence over keyboard one, unless it's mouse scroll
            bool isScrollAction = actionId == ZOOM_REWIRED_ACTION_ID;
            // Example: for action 233 with a mouse mapping and no keyboard mapping the result is
            // null, because the mouse sprite is discarded for the scroll action.
            if (mouseSprite != null && !isScrollAction)
            {
                return mouseSprite;
            }

            return GetKeyboardSprite(player, actionId);
        }

        ///<summary>
        /// Get glyph for given action if it's mapped to keyboard
        ///</summary>
        public Sprite GetKeyboardSprite(Player player, int actionId)
        {
            var mapping = player.controllers.maps.ButtonMapsWithAction(ControllerType.Keyboard, actionId, true)
                .FirstOrDefault();
            if (mapping != null)
            {
                // The keyboard glyph list is keyed by the KeyCode value cast to int, not by the
                // Rewired element id.
                return mMouseKeyboardGlyphs.Keyboard.GetGlyph((int) mapping.keyCode, mapping.axisRange);
            }
            return null;
        }

        ///<summary>
        /// Get glyph for given action if it's mapped to mouse
        ///</summary>
        public Sprite GetMouseSprite(Player player, int actionId)
        {
            var mapping = player.controllers.maps.ButtonMapsWithAction(ControllerType.Mouse, actionId, true)
                .FirstOrDefault();

            if (mapping != null)
                return mMouseKeyboardGlyphs.Mouse.GetGlyphByName(mapping.elementIdentifierName, mapping.axisRange);
            return null;
        }

        private ControllerGlyphs.ControllerEntry FindControllerByIdOrDefault(System.Guid joystickGuid)
        {
            var controller = GetControllerById(joystickGuid);
            if (controller != null)
            {
                return controller;
            }
            return GetDefaultController();
        }

        public Sprite GetControllerSprite(Controller lastActiveController, Player player, int actionId)
        {
            System.Guid controllerGuid;
            ActionElementMap actionElement;

            // PlayStation platform
            if (Application.platform == RuntimePlatform.PS4)
            {
                // On consoles the glyph set is fixed by platform, and the element comes from the
                // first joystick map holding the action, whichever pad was last active.
                controllerGuid = mPS4Controller;
                actionElement = player.controllers.maps.GetFirstElementMapWithAction(ControllerType.Joystick, actionId, true);
                if (actionElement == null) return null;
            }

            // XboxOne platform
            else if (Application.platform == RuntimePlatform.XboxOne)
            {
                controllerGuid = mXboxOneController;
                actionElement = player.controllers.maps.GetFirstElementMapWithAction(ControllerType.Joystick, actionId, true);
                if (actionElement == null) return null;
            }
            // Desktop Platform
            else
            {
                // On desktop, only a joystick as the last active controller yields a sprite. Its
                // hardware GUID picks the glyph set, and only its own maps are searched.
                var joystick = lastActiveController as Joystick;

                if (joystick == null)
                {
                    return null;
                }
                controllerGuid = joystick.hardwareTypeGuid;
                actionElement = player.controllers.maps.GetFirstElementMapWithAction(joystick, actionId, true);
                if (actionElement == null) return null;
            }
            // A pad whose GUID has no entry falls back to the default entry, which is then read
            // with this pad's element identifier ids.
            var controllerEntry = FindControllerByIdOrDefault(controllerGuid);
            if (controllerEntry != null)
            {
                return controllerEntry.GetGlyph(actionElement.elementIdentifierId, actionElement.axisRange);
            }
            return null;
        }

        /// <summary>
        /// Get universal glyph info for provided action (based on last active controller)
        /// </summary>
        public GlyphInfo GetGlyph(int gameActionId, int playerId)
        {
            var glyphInfo = new GlyphInfo { GameActionId = gameActionId };
            var player = ReInput.players.GetPlayer(playerId);
            var controller = InputManager.GetLastActiveController(playerId);
            var inputAction = InputActions.CustomInputs.FirstOrDefault(m => m.RewiredActionId == gameActionId);

            if (inputAction != null)
            {
                // IsHoldKey is set even when no sprite is found; actions missing from CustomInputs
                // leave it false.
                glyphInfo.IsHoldKey = InputManager.IsActionForTime(inputAction.InputActionEventType);
            }

            // IsConsole sends every controller type to the controller path; if the runtime
            // platform there is neither PS4 nor XboxOne, the desktop branch still needs a
            // joystick. Any other controller, or none, leaves Sprite null.
            if (controller is Joystick || AnApplicationEnvironment.Current.IsConsole)
            {
                glyphInfo.Sprite = GetControllerSprite(controller, player, gameActionId);
            }
            else if (controller is Keyboard || controller is Mouse)
            {
                glyphInfo.Sprite = GetMouseOrKeyboardSprite(player, gameActionId);
            }

            return glyphInfo;
        }
    }
}
